// Stand-in for the editor SDK's DeviceControl: the address-entry page of the bit, word and system
// device groups, with its area combo (ComboDeviceType), address box (EditAddress) and keypad
// (digits, the separator key BtnSep and the Enter key BtnEnt).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial class DeviceControl : DriverControl
	{
		/// <summary>Area text of each area code (boxed int) the page offers.</summary>
		protected Hashtable m_Tbl = new Hashtable();
		private string m_strSeparator = ".";

		public DeviceControl()
		{
			ComboBox combo = new ComboBox();
			combo.Name = "ComboDeviceType";
			combo.SetBounds(8, 8, 80, 21);
			TextBox edit = new TextBox();
			edit.Name = "EditAddress";
			edit.SetBounds(96, 8, 120, 21);
			Controls.Add(combo);
			Controls.Add(edit);
			for (int i = 0; i < 10; i++)
			{
				Controls.Add(NewKey("Btn" + i, i.ToString(), 8 + (i % 5) * 44, 40 + (i / 5) * 32));
			}
			Controls.Add(NewKey("BtnSep", m_strSeparator, 8, 104));
			Button enter = NewKey("BtnEnt", "Enter", 52, 104);
			enter.Width = 84;
			Controls.Add(enter);
			Size = new Size(232, 140);
		}

		private Button NewKey(string name, string text, int x, int y)
		{
			Button key = new Button();
			key.Name = name;
			key.Text = text;
			key.SetBounds(x, y, 40, 28);
			key.Click += new EventHandler(Key_Click);
			return key;
		}

		private void Key_Click(object sender, EventArgs e)
		{
			Button key = (Button)sender;
			if (key.Name == "BtnEnt")
			{
				if (UpdateData(true) == 0)
				{
					PerformClosed(this, new EventArgs());
				}
				return;
			}
			TextBox edit = (TextBox)ControlGet("EditAddress");
			edit.SelectedText = key.Name == "BtnSep" ? m_strSeparator : key.Text;
		}

		/// <summary>The separator key inserts this text.</summary>
		protected void SetSeparator(string sep)
		{
			m_strSeparator = sep;
			Control key = ControlGet("BtnSep");
			key.Text = sep;
			key.Visible = true;
		}

		/// <summary>Setting the group fills the page for the stored model and address first.</summary>
		public override string Group
		{
			get { return base.Group; }
			set
			{
				if (m_api != null)
				{
					ushort usModel = (ushort)(Convert.ToUInt16(m_api["dev,model"]) & 0x00FF);
					ControlInitialize(value, usModel, (string)m_api["dev,address"]);
				}
				base.Group = value;
			}
		}

		/// <summary>Offers the areas the driver module lists for the group ("code,text" each).</summary>
		public virtual void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			ComboBox combo = (ComboBox)ControlGet("ComboDeviceType");
			if (strGroup == "guibitdevice")
			{
				SetSeparator(".");
			}
			else
			{
				ControlShow("BtnSep", false);
			}
			uint count;
			m_api.EnumPropertyCount(strGroup, out count);
			for (uint i = 0; i < count; i++)
			{
				string area;
				m_api.EnumProperty(strGroup, i, out area);
				int comma = area.IndexOf(',');
				string text = area.Substring(comma + 1);
				combo.Items.Add(text);
				m_Tbl[int.Parse(area.Substring(0, comma))] = text;
			}
		}

		/// <summary>Save: area and address are checked by the driver module and stored in their
		/// canonical form; load: the stored address is shown as area and address, falling back
		/// to the group's default address once.</summary>
		public override uint DoDataExchange(bool bSave)
		{
			ComboBox combo = (ComboBox)ControlGet("ComboDeviceType");
			TextBox edit = (TextBox)ControlGet("EditAddress");
			ushort usModel = Convert.ToUInt16(m_api["dev,model"]);
			bool isBit = Group == "guibitdevice";
			string strAddress;
			byte[] item;
			if (bSave)
			{
				strAddress = combo.Text == "..." ? edit.Text : combo.Text + edit.Text;
				if (!Show(usModel, strAddress, isBit, combo, edit))
				{
					edit.Focus();
					return UInt32.MaxValue;
				}
				return 0;
			}
			if (Show(usModel, (string)m_api["dev,address"], isBit, combo, edit))
			{
				return 0;
			}
			byte type = (byte)(isBit ? 1 : (Group == "guidsystemdevice" ? 0 : 2));
			if (m_api.GetDefaultAddress(usModel, type, out item) == 0
				&& m_api.DeviceItemToString(usModel, item, out strAddress, isBit) == 0
				&& Show(usModel, strAddress, isBit, combo, edit))
			{
				return 0;
			}
			return UInt32.MaxValue;
		}

		/// <summary>Parses the address; when its area is on the page, stores and shows it.</summary>
		private bool Show(ushort usModel, string strAddress, bool isBit, ComboBox combo, TextBox edit)
		{
			byte[] item;
			if (strAddress == null
				|| m_api.StringToDeviceItem(usModel, strAddress, out item, isBit) != 0
				|| m_api.DeviceItemToString(usModel, item, out strAddress, isBit) != 0)
			{
				return false;
			}
			string text = (string)m_Tbl[item[2] | item[3] << 8];
			if (text == null)
			{
				return false;
			}
			combo.Text = text;
			edit.Text = text == "..." ? strAddress : strAddress.Substring(text.Length);
			m_api["dev,address"] = strAddress;
			return true;
		}
	}
}
