/*
 * A device-address editor control that fills the device-type combo box and the code-to-name table
 * m_Tbl according to its group, then moves an address between its edit fields and the driver's
 * "dev,address" value. TagAddrInput, ValKind and DataType are read by ControlInitialize to narrow
 * the offered device types, so they must be set before it runs. On save, DoDataExchange joins the
 * combo text and the address and round-trips them through the driver API. On load, an address
 * starting with a digit is handled as a "..." device here, and any other address is left to the
 * base class.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses;
using EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// DeviceControl の概要の説明です。
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		/// <summary> 必要なデザイナ変数です。 </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// When true, ControlInitialize drops TK, IR and DR from the list and limits T, C and TKB
		/// to certain value kinds and data types.
		/// </summary>
		private bool m_bTagAddrInput;
		public bool TagAddrInput{
			set{
				m_bTagAddrInput = value;
			}
			get{
				return m_bTagAddrInput;
			}
		}
		private VAL_KIND m_eValKind = VAL_KIND.PUBLIC;
		/// <summary>
		/// ValKind の取得/設定を行います。
		/// </summary>
		public VAL_KIND ValKind{
			set{
				m_eValKind = value;
			}
			get{
				return m_eValKind;
			}
		}

		private DATA_TYPE m_eDataType = DATA_TYPE.WORD;
		/// <summary>
		/// データ型 の取得/設定を行います。
		/// </summary>
		public DATA_TYPE DataType{
			set{
				m_eDataType = value;
			}
			get{
				return m_eDataType;
			}
		}
	
		public DeviceControl()
		{
			InitializeComponent();
			// Filled by ControlInitialize, keyed by numeric device code with the device name as
			// value.
			m_Tbl = new Hashtable();
		}

		/// <summary> 使用中のリソースをすべてクリーンアップします。 </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。 
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}

		#endregion

		public override void ControlInitialize(string strGroup, UInt16 usModel, string strAddress)
		{
			ComboBox cbDevice = (ComboBox)ControlGet("ComboDeviceType");
			// The system-device group offers only D and hides the separator button; any group
			// other than the three named ones adds nothing, leaving the combo empty.
			if(strGroup == "guidsystemdevice"){
				ControlShow("BtnSep" , false);
				cbDevice.Items.Add("D");
				m_Tbl[0x00] = "D";
			}
			else if(strGroup == "guibitdevice" || strGroup == "guiworddevice"){
				// Bit devices use "." as the separator, while word devices hide the separator
				// button.
				if(strGroup == "guibitdevice"){
					SetSeparator(".");
				}
				else{
					ControlShow("BtnSep" , false);
				}
				cbDevice.Items.Add("...");
				m_Tbl[0x80] = "...";
				cbDevice.Items.Add("W");
				m_Tbl[0x82] = "W";
				cbDevice.Items.Add("A");
				m_Tbl[0x85] = "A";
				cbDevice.Items.Add("H");
				m_Tbl[0x84] = "H";
				// T and C are offered unless this is tag-address input whose value kind is not
				// PUBLIC or whose data type is outside the listed seven; for example, tag input
				// with a PUBLIC value of any other type gets no T or C.
				if(!m_bTagAddrInput || (m_bTagAddrInput && m_eValKind == VAL_KIND.PUBLIC && (m_eDataType == DATA_TYPE.BOOL || m_eDataType == DATA_TYPE.UINT || m_eDataType == DATA_TYPE.UINT_BCD || m_eDataType == DATA_TYPE.INT || m_eDataType == DATA_TYPE.CHANNEL || m_eDataType == DATA_TYPE.WORD || m_eDataType == DATA_TYPE.STRING))){
					cbDevice.Items.Add("T");
					cbDevice.Items.Add("C");
					// The same names map to different codes per group: 0xe0 and 0xe2 for bits,
					// 0x60 and 0x61 for words.
					if(strGroup == "guibitdevice"){
						m_Tbl[0xe0] = "T";
						m_Tbl[0xe2] = "C";
					}
					else{
						m_Tbl[0x60] = "T";
						m_Tbl[0x61] = "C";
					}
				}
				cbDevice.Items.Add("D");
				m_Tbl[0x00] = "D";
				cbDevice.Items.Add("E0");
				m_Tbl[0x10] = "E0";
				cbDevice.Items.Add("E1");
				m_Tbl[0x11] = "E1";
				cbDevice.Items.Add("E2");
				m_Tbl[0x12] = "E2";
				cbDevice.Items.Add("E3");
				m_Tbl[0x13] = "E3";
				cbDevice.Items.Add("E4");
				m_Tbl[0x14] = "E4";
				cbDevice.Items.Add("E5");
				m_Tbl[0x15] = "E5";
				cbDevice.Items.Add("E6");
				m_Tbl[0x16] = "E6";
				cbDevice.Items.Add("E7");
				m_Tbl[0x17] = "E7";
				cbDevice.Items.Add("E8");
				m_Tbl[0x18] = "E8";
				cbDevice.Items.Add("E9");
				m_Tbl[0x19] = "E9";
				cbDevice.Items.Add("EA");
				m_Tbl[0x1a] = "EA";
				cbDevice.Items.Add("EB");
				m_Tbl[0x1b] = "EB";
				cbDevice.Items.Add("EC");
				m_Tbl[0x1c] = "EC";
				cbDevice.Items.Add("ED");
				m_Tbl[0x1d] = "ED";
				cbDevice.Items.Add("EE");
				m_Tbl[0x1e] = "EE";
				cbDevice.Items.Add("EF");
				m_Tbl[0x1f] = "EF";
				cbDevice.Items.Add("E10");
				m_Tbl[0x20] = "E10";
				cbDevice.Items.Add("E11");
				m_Tbl[0x21] = "E11";
				cbDevice.Items.Add("E12");
				m_Tbl[0x22] = "E12";
				cbDevice.Items.Add("E13");
				m_Tbl[0x23] = "E13";
				cbDevice.Items.Add("E14");
				m_Tbl[0x24] = "E14";
				cbDevice.Items.Add("E15");
				m_Tbl[0x25] = "E15";
				cbDevice.Items.Add("E16");
				m_Tbl[0x26] = "E16";
				cbDevice.Items.Add("E17");
				m_Tbl[0x27] = "E17";
				cbDevice.Items.Add("E18");
				m_Tbl[0x28] = "E18";
				cbDevice.Items.Add("EM");
				m_Tbl[0x01] = "EM";
				if(!m_bTagAddrInput){
					cbDevice.Items.Add("TK");
					m_Tbl[0x02] = "TK";
				}
				if(strGroup == "guibitdevice"){
					// TKB exists only in the bit group, and under tag input only for a PUBLIC BOOL
					// value.
					if(!m_bTagAddrInput || (m_bTagAddrInput && m_eValKind == VAL_KIND.PUBLIC && m_eDataType == DATA_TYPE.BOOL)){
						cbDevice.Items.Add("TKB");
						m_Tbl[0xe9] = "TKB";
					}
				}
				if(!m_bTagAddrInput){
					cbDevice.Items.Add("IR");
					m_Tbl[0x03] = "IR";
					cbDevice.Items.Add("DR");
					m_Tbl[0x04] = "DR";
				}
			}
		}

		/// <summary>
		/// Returns 0xFFFFFFFF on an empty saved address and 0 for a loaded digit-leading address;
		/// every other case returns the base class result.
		/// </summary>
		public override UInt32 DoDataExchange(bool bSave)
		{
			TextBox eAddr = (TextBox)ControlGet("EditAddress");
			ComboBox cbDevice = (ComboBox)ControlGet("ComboDeviceType");

			string strAddress = null;
			string strConv = null;
			// Device model used for the save-side conversions, read from the driver's "dev,model"
			// value.
			UInt16 usModel = Convert.ToUInt16(m_api["dev,model"]);
			byte[] abConv = null;
			bool bSeparator = false;
			if(Group == "guibitdevice"){
				bSeparator = true;
			}
			if(bSave){
				strAddress = TagEntry.ImputationAddress(bSeparator , cbDevice.Text , eAddr.Text);
				// An empty completed address stops here, so the base exchange is skipped.
				if(strAddress.Length == 0){
					return 0xFFFFFFFF;
				}
				strConv = cbDevice.Text + strAddress;
				// Only when both conversions return 0 is the completed address written back to the
				// edit box; in either case control then passes to the base exchange.
				if(m_api.StringToDeviceItem(usModel , strConv , out abConv , bSeparator) == 0){
					if(m_api.DeviceItemToString(usModel , abConv , out strConv , bSeparator) == 0){
						eAddr.Text = strAddress;
					}
				}
			}
			//読み出し時
			else{
				strAddress = (string)m_api["dev,address"];
				if((strAddress != null) &&
					(strAddress.Length > 0) &&
					(strAddress[0] >= '0') &&
					(strAddress[0] <= '9')){
					// Uses model 0 rather than the configured model; the address is valid only if
					// both the parse and the re-format succeed.
					if((m_api.StringToDeviceItem(0 , strAddress, out abConv , bSeparator) != 0) ||
						(m_api.DeviceItemToString(0 , abConv , out strAddress , bSeparator) != 0)){
							// An invalid digit-leading address is replaced by a group default
							// before the base class reads it.
							if(Group == "guibitdevice"){
								m_api["dev,address"] = "...0000.00";
							}
							else{
								m_api["dev,address"] = "D00000";
							}
					}
					else{
						// A valid digit-leading address is shown as a "..." device with its
						// re-formatted text, and the base exchange is skipped.
						cbDevice.Text = "...";
						eAddr.Text = strAddress;
						return 0;
					}
				}
			}
			return base.DoDataExchange (bSave);
		}
	}
}
