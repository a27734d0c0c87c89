/*
 * A fixed, topmost dialog that hosts a DeviceControl for editing the address of one tag entry.
 * Each constructor marks the control as tag-address input and copies the entry's value kind and
 * data type into it. It then seeds the driver's "dev,address" value with the entry's address and
 * loads that value into the control before placing it in the panel. When the control raises
 * Closed, the dialog returns OK and copies "dev,address" back into whichever entry it was built
 * from. Escape returns Cancel without writing anything back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// DeviceInput の概要の説明です。
	/// </summary>
	public class DeviceInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel AddressPanel;
		private DeviceControl ctlDeviceInput;

		private IDriverAPIs m_api;
		private TagEntryControl m_tagEntryControl;
		private TagEntryControl_Array m_tagEntryControl_Array;

		/// <summary>
		/// Builds only the designer layout; the other constructors chain here so that AddressPanel
		/// exists before the control is added.
		/// </summary>
		public DeviceInput()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		public DeviceInput(TagEntryControl_Array tagEntryControl , bool bBit):this()
		{
			ctlDeviceInput = new DeviceControl();
			// These three properties are what ControlInitialize reads to narrow the device list.
			ctlDeviceInput.TagAddrInput = true;
			ctlDeviceInput.ValKind = tagEntryControl.ValKind;
			ctlDeviceInput.DataType = tagEntryControl.DataType;

			m_api = DriverProperty.DrvProperty.DriverAPIs(DriverProperty.nOMRDriverID);
			ctlDeviceInput.DriverAPIs = m_api;

			if(bBit == false){
				ctlDeviceInput.Group = "guiworddevice";
			}
			else{
				ctlDeviceInput.Group = "guibitdevice";
			}

			// Must precede DoDataExchange(false), which reads "dev,address" and may replace an
			// invalid digit-leading address with a group default.
			m_api["dev,address"] = tagEntryControl.Address;
			ctlDeviceInput.DoDataExchange(false);

			ctlDeviceInput.Closed += new EventHandler(CloseAddressWin);

			AddressPanel.Controls.Add(ctlDeviceInput);

			// Enter triggers the control's "BtnEnt" button if it is found anywhere in the control
			// tree.
			System.Windows.Forms.Button btnEnt = (Button)ControlGetHelper(ctlDeviceInput.Controls , "BtnEnt");
			if(btnEnt != null){
				this.AcceptButton = btnEnt;
			}

			// Only one of the two entry fields is set, and CloseAddressWin uses that to choose
			// where the address goes back.
			m_tagEntryControl_Array = tagEntryControl;
		}

		public DeviceInput(TagEntryControl tagEntryControl , bool bBit):this()
		{
			ctlDeviceInput = new DeviceControl();
			ctlDeviceInput.TagAddrInput = true;
			ctlDeviceInput.ValKind = tagEntryControl.ValKind;
			ctlDeviceInput.DataType = tagEntryControl.DataType;

			m_api = DriverProperty.DrvProperty.DriverAPIs(DriverProperty.nOMRDriverID);
			ctlDeviceInput.DriverAPIs = m_api;

			if(bBit == false){
				ctlDeviceInput.Group = "guiworddevice";
			}
			else{
				ctlDeviceInput.Group = "guibitdevice";
			}

			m_api["dev,address"] = tagEntryControl.Address;
			ctlDeviceInput.DoDataExchange(false);
			ctlDeviceInput.Closed += new EventHandler(CloseAddressWin);
			AddressPanel.Controls.Add(ctlDeviceInput);

			System.Windows.Forms.Button btnEnt = (Button)ControlGetHelper(ctlDeviceInput.Controls , "BtnEnt");
			if(btnEnt != null){
				this.AcceptButton = btnEnt;
			}

			m_tagEntryControl = tagEntryControl;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceInput));
			this.AddressPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// AddressPanel
			// 
			this.AddressPanel.AccessibleDescription = ((string)(resources.GetObject("AddressPanel.AccessibleDescription")));
			this.AddressPanel.AccessibleName = ((string)(resources.GetObject("AddressPanel.AccessibleName")));
			this.AddressPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddressPanel.Anchor")));
			this.AddressPanel.AutoScroll = ((bool)(resources.GetObject("AddressPanel.AutoScroll")));
			this.AddressPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("AddressPanel.AutoScrollMargin")));
			this.AddressPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("AddressPanel.AutoScrollMinSize")));
			this.AddressPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AddressPanel.BackgroundImage")));
			this.AddressPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AddressPanel.Dock")));
			this.AddressPanel.Enabled = ((bool)(resources.GetObject("AddressPanel.Enabled")));
			this.AddressPanel.Font = ((System.Drawing.Font)(resources.GetObject("AddressPanel.Font")));
			this.AddressPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AddressPanel.ImeMode")));
			this.AddressPanel.Location = ((System.Drawing.Point)(resources.GetObject("AddressPanel.Location")));
			this.AddressPanel.Name = "AddressPanel";
			this.AddressPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AddressPanel.RightToLeft")));
			this.AddressPanel.Size = ((System.Drawing.Size)(resources.GetObject("AddressPanel.Size")));
			this.AddressPanel.TabIndex = ((int)(resources.GetObject("AddressPanel.TabIndex")));
			this.AddressPanel.Text = resources.GetString("AddressPanel.Text");
			this.AddressPanel.Visible = ((bool)(resources.GetObject("AddressPanel.Visible")));
			// 
			// DeviceInput
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.AddressPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "DeviceInput";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles the control's Closed event; m_tagEntryControl is checked first, and if neither
		/// field is set the address is not written anywhere.
		/// </summary>
		private void CloseAddressWin(object sender , EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			if(m_tagEntryControl != null){
				m_tagEntryControl.Address = (string)m_api["dev,address"];
			}
			else if(m_tagEntryControl_Array != null){
				m_tagEntryControl_Array.Address = (string)m_api["dev,address"];
			}
		}

		/// <summary>
		/// Depth-first search that checks a control's children before the control itself, returning
		/// the first control named strName or null.
		/// </summary>
		private System.Windows.Forms.Control ControlGetHelper(Control.ControlCollection ctls , string strName)
		{
			System.Windows.Forms.Control ctlFound = null;
			for(int i = 0 ; i < ctls.Count ; i++){
				ctlFound = ControlGetHelper(ctls[i].Controls , strName);
				if(ctlFound != null){
					return ctlFound;
				}

				if(ctls[i].Name == strName){
					return ctls[i];
				}
			}
			return null;
		}
		
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Escape closes with Cancel, so the entry's address stays unchanged.
			if(keyData == Keys.Escape){
				this.DialogResult = DialogResult.Cancel;
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
