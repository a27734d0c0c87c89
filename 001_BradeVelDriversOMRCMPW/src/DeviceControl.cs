using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BradeVel.Drivers.OMR_CMPW
{
	/// <summary>
	/// Address-entry page: offers the variable areas whose signals SignalName lists and opens
	/// SignalName on the model's SDF file from its Details button.
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		/// <summary> True while a SignalName dialog is open; the dialog clears it on Select and Cancel. </summary>
		public static bool SignalFlag;
		/// <summary> true: bit group, false: word group. </summary>
		public bool BitFlag;
		/// <summary> Full path of the SDF file the Details button opens. </summary>
		public string path;
		private Button bnDetails;
		private ResourceManager m_resxString;

		public DeviceControl()
		{
			m_Tbl = new Hashtable();
			m_resxString = new ResourceManager("BradeVel.Drivers.OMR_CMPW.String", Assembly.GetExecutingAssembly());
			bnDetails = new Button();
			bnDetails.Name = "bnDetails";
			bnDetails.Text = m_resxString.GetString("Details");
			bnDetails.SetBounds(144, 104, 80, 28);
			bnDetails.Click += new EventHandler(bnDetails_Click);
			Controls.Add(bnDetails);
		}

		/// <summary> The area shown in the combo box, e.g. "C1". </summary>
		public string strDeviceType
		{
			get { return ControlGet("ComboDeviceType").Text; }
		}

		/// <summary> The address without the area, as in the address box: "0123" or "0123.05". </summary>
		public string strAddress
		{
			get { return ControlGet("EditAddress").Text; }
			set { ControlGet("EditAddress").Text = value; }
		}

		/// <summary>
		/// Fills the area combo box; the code of each area is its variable type, and "A" is 0x0A.
		/// </summary>
		public override void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			ComboBox cbDevice = (ComboBox)ControlGet("ComboDeviceType");
			BitFlag = strGroup == "guibitdevice";
			if (BitFlag)
				SetSeparator(".");
			else
				ControlShow("BtnSep", false);
			int[] aiCode = { 0xC0, 0xC1, 0xC3, 0xC4, 0xC5, 0xC6, 0xC7, 0xC8, 0xC9, 0xCA, 0xCB, 0xCC, 0xCD, 0xCE, 0xCF, 0xD0, 0xD1, 0xD2, 0xD3, 0x0A };
			foreach (int iCode in aiCode)
			{
				string strType = iCode.ToString("X");
				cbDevice.Items.Add(strType);
				m_Tbl[iCode] = strType;
			}
		}

		private void bnDetails_Click(object sender, EventArgs e)
		{
			// Takes in the entry; an invalid one is replaced by the stored address.
			UpdateData(true);
			UpdateData(false);

			path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar
				+ m_resxString.GetString("SDFDir") + "OMR_CMPW_" + Convert.ToUInt16(m_api["dev,model"]) + ".sdf";
			if (!File.Exists(path))
			{
				MessageBox.Show(this, m_resxString.GetString("NotExists"), m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SignalFlag = true;
			using (SignalName sigdlg = new SignalName(this))
			{
				sigdlg.ShowDialog(this);
			}
		}
	}
}
