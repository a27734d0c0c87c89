using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;

namespace BradeVel.Drivers.TALVANEX_CN
{
	/// <summary>
	/// Lists the signals of the page's device type from its SDF file, between "[<type>-SigData]"
	/// and "[<type>-SigDataEnd]". Select writes the chosen line's address into the page's
	/// EditAddress; Cancel leaves it as it was.
	/// </summary>
	public class SignalName : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbSignalName;
		private System.Windows.Forms.Button btSelect;
		private System.Windows.Forms.Button btCancle;

		private DeviceControl deviceControl;
		/// <summary> What the list lines begin with before the address: the type text, none for "...". </summary>
		private string strPrefix;

		public SignalName(DeviceControl owner)
		{
			InitializeComponent();
			deviceControl = owner;
			ControlInitialize();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(SignalName));
			this.lbSignalName = new System.Windows.Forms.ListBox();
			this.btSelect = new System.Windows.Forms.Button();
			this.btCancle = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbSignalName
			// 
			this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
			this.lbSignalName.IntegralHeight = false;
			this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
			this.lbSignalName.Name = "lbSignalName";
			this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
			this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
			// 
			// btSelect
			// 
			this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
			this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
			this.btSelect.Name = "btSelect";
			this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
			this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
			this.btSelect.Text = resources.GetString("btSelect.Text");
			this.btSelect.Click += new System.EventHandler(this.btSelect_Click);
			// 
			// btCancle
			// 
			this.btCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancle.Anchor")));
			this.btCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancle.Location = ((System.Drawing.Point)(resources.GetObject("btCancle.Location")));
			this.btCancle.Name = "btCancle";
			this.btCancle.Size = ((System.Drawing.Size)(resources.GetObject("btCancle.Size")));
			this.btCancle.TabIndex = ((int)(resources.GetObject("btCancle.TabIndex")));
			this.btCancle.Text = resources.GetString("btCancle.Text");
			// 
			// SignalName
			// 
			this.AcceptButton = this.btSelect;
			this.CancelButton = this.btCancle;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.btCancle);
			this.Controls.Add(this.btSelect);
			this.Controls.Add(this.lbSignalName);
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SignalName";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the section of the page's device type and selects the line of the address in the
		/// page, or the first line when none matches.
		/// </summary>
		public void ControlInitialize()
		{
			// The type text of the page's code: 0 "...", 1 to 7 "1S" to "7S", 17 to 36 "1CH" to "20CH".
			ushort usDevType = deviceControl.usDevType;
			string strDeviceType = usDevType == 0 ? "..." : usDevType <= 7 ? usDevType + "S" : (usDevType - 16) + "CH";
			strPrefix = strDeviceType == "..." ? "" : strDeviceType;
			string strStart = "[" + strDeviceType + "-SigData]", strEnd = "[" + strDeviceType + "-SigDataEnd]";
			string strLine;
			using (StreamReader objSR = File.OpenText(deviceControl.strPath))
			{
				while ((strLine = objSR.ReadLine()) != strStart && strLine != null) ;
				while (strLine != null && (strLine = objSR.ReadLine()) != strEnd && strLine != null)
					lbSignalName.Items.Add(strLine);
			}

			for (int i = 0; i < lbSignalName.Items.Count; i++)
			{
				if (LineAddress(i) == deviceControl.EditAddress.Text)
				{
					lbSignalName.SelectedIndex = i;
					return;
				}
			}
			if (lbSignalName.Items.Count > 0)
				lbSignalName.SelectedIndex = 0;
		}

		/// <summary>
		/// The address of a line: its first word without the type, e.g. "3S0100.2" gives "0100.2"
		/// in the bit group and "0100" in the word group; a bit address without a bit gets ".0".
		/// </summary>
		private string LineAddress(int index)
		{
			string strAddress = lbSignalName.Items[index].ToString().Split(' ', '\t')[0];
			strAddress = strAddress.Substring(Math.Min(strPrefix.Length, strAddress.Length));
			int iDot = strAddress.IndexOf('.');
			if (deviceControl.BitFlag)
				return iDot < 0 ? strAddress + ".0" : strAddress;
			return iDot < 0 ? strAddress : strAddress.Substring(0, iDot);
		}

		private void btSelect_Click(object sender, System.EventArgs e)
		{
			if (lbSignalName.SelectedIndex >= 0)
				deviceControl.EditAddress.Text = LineAddress(lbSignalName.SelectedIndex);
			DialogResult = DialogResult.OK;
		}
	}
}
