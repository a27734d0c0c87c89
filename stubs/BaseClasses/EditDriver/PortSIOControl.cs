// Stand-in for the editor SDK's PortSIOControl: the serial-port settings page (line type, speed,
// data length, parity, stop bits, flow control, timeout, retries, send wait, station).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial class PortSIOControl : DriverControl
	{
		private int m_nTop = 8;

		public PortSIOControl()
		{
			Size = new Size(420, 330);
			Row("panel1", "lbSioType", "Line type", "rdRS232c", "RS-232C", "rdRS422_2", "RS-422 2W", "rdRS422_4", "RS-422 4W");
			ComboBox speed = new ComboBox();
			speed.Name = "cbSpeed";
			speed.DropDownStyle = ComboBoxStyle.DropDownList;
			speed.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
			Row("panel2", "lbSpeed", "Speed (bps)", speed);
			Row("panel3", "lbLength", "Data length", "rdLength7", "7 bit", "rdLength8", "8 bit");
			Row("panel4", "lbParity", "Parity", "rdParityNone", "None", "rdParityEven", "Even", "rdParityOdd", "Odd");
			Row("panel6", "lbStop", "Stop bits", "rdStop1", "1 bit", "rdStop2", "2 bit");
			Row("panel5", "lbFlow", "Flow control", "rdFlowNone", "None");
			Row("panel7", "lbTimeout", "Timeout (s)", UpDown("udTimeout", 0, 999, 3));
			Row("panel8", "lbRetry", "Retries", UpDown("udRetry", 0, 999, 2));
			Row("panel9", "lbTxWait", "Send wait (ms)", UpDown("udTxWait", 0, 999, 0));
			Row("panel10", "lbStation", "Station", UpDown("udStation", 0, 31, 0));
			Button bnDefault = new Button();
			bnDefault.Name = "bnDefault";
			bnDefault.Text = "Default";
			bnDefault.SetBounds(Width - 88, m_nTop, 80, 24);
			bnDefault.Click += delegate { SetDefaultValue(true); };
			Controls.Add(bnDefault);
		}

		private NumericUpDown UpDown(string name, int min, int max, int value)
		{
			NumericUpDown ud = new NumericUpDown();
			ud.Name = name;
			ud.Minimum = min;
			ud.Maximum = max;
			ud.Value = value;
			return ud;
		}

		/// <summary>One line of the page: a panel holding a title label and its controls; a pair of
		/// strings stands for a radio button (name, text).</summary>
		private void Row(string panelName, string labelName, string title, params object[] items)
		{
			Panel panel = new Panel();
			panel.Name = panelName;
			panel.SetBounds(8, m_nTop, 404, 26);
			Label label = new Label();
			label.Name = labelName;
			label.Text = title;
			label.SetBounds(0, 4, 96, 20);
			panel.Controls.Add(label);
			if (labelName != "lbStation")
			{
				m_TitleTbl["[sio]," + labelName.Substring(2).ToLowerInvariant()] = title;
			}
			int x = 96;
			for (int i = 0; i < items.Length; i++)
			{
				Control ctl = items[i] as Control;
				if (ctl == null)
				{
					ctl = new RadioButton();
					ctl.Name = (string)items[i];
					ctl.Text = (string)items[++i];
				}
				ctl.SetBounds(x, 2, ctl is RadioButton ? 100 : 120, 22);
				x += ctl.Width;
				panel.Controls.Add(ctl);
			}
			Controls.Add(panel);
			m_nTop += 28;
		}

		/// <summary>Radio buttons and the speed list stand for the codes of their key.</summary>
		public override uint DoDataExchange(bool bSave)
		{
			DDX_Radio(bSave, "rdRS232c", "[sio],siotype", "1");
			DDX_Radio(bSave, "rdRS422_2", "[sio],siotype", "2");
			DDX_Radio(bSave, "rdRS422_4", "[sio],siotype", "4");
			DDX_Combo(bSave, "cbSpeed", "[sio],speed", new String[] { "0024", "0048", "0096", "0192", "0384", "0576", "1152" });
			DDX_Radio(bSave, "rdLength7", "[sio],length", "1");
			DDX_Radio(bSave, "rdLength8", "[sio],length", "2");
			DDX_Radio(bSave, "rdParityNone", "[sio],parity", "1");
			DDX_Radio(bSave, "rdParityEven", "[sio],parity", "2");
			DDX_Radio(bSave, "rdParityOdd", "[sio],parity", "4");
			DDX_Radio(bSave, "rdStop1", "[sio],stop", "1");
			DDX_Radio(bSave, "rdStop2", "[sio],stop", "2");
			DDX_Radio(bSave, "rdFlowNone", "[sio],flow", "1");
			DDX_Text(bSave, ControlGet("udTimeout"), "[sio],timeout");
			DDX_Text(bSave, ControlGet("udRetry"), "[sio],retry");
			DDX_Text(bSave, ControlGet("udTxWait"), "[sio],txwait");
			return 0;
		}
	}
}
