/*
 * Adapts the shared serial-port settings panel for this driver. The constructor hides the station
 * fields, moves the default button to the lower-right corner and disables the named panel and the
 * flow label. DoDataExchange maps the radio buttons and the speed list to stored codes under the
 * [sio] keys, then hands timeout, retry and transmit wait to three helpers. Each helper checks the
 * text of its up-down control and falls back to the last good value, kept in a field. It then
 * exchanges the value and records the control's value as the new fallback.
 */
using System;

namespace BradeVel.Drivers.TALVANEX_CN
{
	/// <summary>
	/// PortSIOControl の概要の説明です。
	/// </summary>
	public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
	{
		/// <summary>
		/// Fallbacks start at 3 for timeout, 2 for retry and 0 for transmit wait (the decimal
		/// default), and each is overwritten after every exchange.
		/// </summary>
		private decimal decTimeoutOldVal = 3;
		private decimal decRetryOldVal = 2;
		private decimal decTxWaitOldVal;
		private System.ComponentModel.IContainer components;

		public PortSIOControl()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// Station を隠す
			ControlShow("lbStation",false);
			ControlShow("udStation",false);

			// デフォルトボタンの位置調整
			System.Windows.Forms.Button bnDefault = (System.Windows.Forms.Button)ControlGet("bnDefault");
			// Subtracting the button's size from the panel's size puts the two bottom-right
			// corners together; a 400x300 panel with a 75x23 button gives (325, 277).
			bnDefault.Location = new System.Drawing.Point(this.Size.Width - bnDefault.Size.Width,this.Size.Height - bnDefault.Size.Height);
			
			// パネル5の物理コマンド通信イネーブルへのロック
			ControlEnable("panel5",false);

			//通信パラメータ　フロー制御のロック
			ControlEnable("lbFlow",false);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortSIOControl));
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
			this.Name = "PortSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		public override uint DoDataExchange(bool bSave) 
		{
			// Radios that share a key each carry their own code, so the key holds the code of
			// whichever radio is set; parity reuses the 1, 2, 4 pattern of siotype.
			DDX_Radio(bSave,"rdRS232c",String.Format("[sio],{0}","siotype"),"1");
			DDX_Radio(bSave,"rdRS422_2",String.Format("[sio],{0}","siotype"),"2");
			DDX_Radio(bSave,"rdRS422_4",String.Format("[sio],{0}","siotype"),"4");
			// The code is chosen by list position, so cbSpeed's items must be in the same order as
			// these seven codes.
			DDX_Combo(bSave,"cbSpeed",String.Format("[sio],{0}","speed"),	new String[]{"0024","0048","0096","0192","0384","0576","1152"});
			DDX_Radio(bSave,"rdLength7",String.Format("[sio],{0}","length"),"1");
			DDX_Radio(bSave,"rdLength8",String.Format("[sio],{0}","length"),"2");
			DDX_Radio(bSave,"rdParityNone",String.Format("[sio],{0}","parity"),"1");
			DDX_Radio(bSave,"rdParityEven",String.Format("[sio],{0}","parity"),"2");
			DDX_Radio(bSave,"rdParityOdd",String.Format("[sio],{0}","parity"),"4");
			DDX_Radio(bSave,"rdStop1",String.Format("[sio],{0}","stop"),"1");
			DDX_Radio(bSave,"rdStop2",String.Format("[sio],{0}","stop"),"2");
			
			#region UpDown
			// Only one flow code exists, and the constructor disables lbFlow.
			DDX_Radio(bSave,"rdFlowNone",String.Format("[sio],{0}","flow"),"1");

			SetTimeout(bSave);
			SetRetry(bSave);
			SetTxWait(bSave);
			#endregion
			return 0;
		}

		#region "Timeout"
		private void SetTimeout(bool bSave)
		{
			System.Windows.Forms.NumericUpDown ctl = (System.Windows.Forms.NumericUpDown)ControlGet("udTimeout");
			// Text longer than three characters is never parsed, so "1000" reverts without
			// overflowing. Empty or non-numeric text reverts too.
			if(ctl.Text.Length > 3)
			{
				ctl.Text = decTimeoutOldVal.ToString();
				ctl.Value = decTimeoutOldVal;
			}
			else
			{
				uint iUpDown;
				// Three characters still let "999" reach parsing; on save the value must lie in
				// 1..127, so "0" or "128" reverts, while on load only a parse failure reverts.
				if(!uint.TryParse(ctl.Text, out iUpDown) || (bSave && (iUpDown < 1 || 127 < iUpDown)))
				{
					ctl.Text = decTimeoutOldVal.ToString();
					ctl.Value = decTimeoutOldVal;
				}
			}
			// The exchange runs even after a revert, so on save the restored fallback is what gets
			// stored.
			DDX_Text(bSave,(System.Windows.Forms.Control)ctl,String.Format("[sio],{0}","timeout"));
			// Read back after the exchange so that on load the stored value becomes the fallback.
			decTimeoutOldVal = ctl.Value;
		}
		#endregion
		#region "Retry"
		private void SetRetry(bool bSave)
		{
			System.Windows.Forms.NumericUpDown ctl = (System.Windows.Forms.NumericUpDown)ControlGet("udRetry");
			if(ctl.Text.Length > 3)
			{
				ctl.Text = decRetryOldVal.ToString();
				ctl.Value = decRetryOldVal;
			}
			else
			{
				uint iUpDown;
				// On save, retry accepts 0 through 255, so "256" reverts; "1000" never reaches
				// parsing because of the length check.
				if(!uint.TryParse(ctl.Text, out iUpDown) || (bSave && (iUpDown < 0 || 255 < iUpDown)))
				{
					ctl.Text = decRetryOldVal.ToString();
					ctl.Value = decRetryOldVal;
				}
			}
			DDX_Text(bSave,(System.Windows.Forms.Control)ctl,String.Format("[sio],{0}","retry"));
			decRetryOldVal = ctl.Value;
		}
		#endregion
		#region "TxWait"
		/// <summary>
		/// Same steps as SetRetry, with the "txwait" key and its own fallback, whose first value is
		/// 0.
		/// </summary>
		private void SetTxWait(bool bSave)
		{
			System.Windows.Forms.NumericUpDown ctl = (System.Windows.Forms.NumericUpDown)ControlGet("udTxWait");
			if(ctl.Text.Length > 3)
			{
				ctl.Text = decTxWaitOldVal.ToString();
				ctl.Value = decTxWaitOldVal;
			}
			else
			{
				uint iUpDown;
				if(!uint.TryParse(ctl.Text, out iUpDown) || (bSave && (iUpDown < 0 || 255 < iUpDown)))
				{
					ctl.Text = decTxWaitOldVal.ToString();
					ctl.Value = decTxWaitOldVal;
				}
			}
			DDX_Text(bSave,(System.Windows.Forms.Control)ctl,String.Format("[sio],{0}","txwait"));
			decTxWaitOldVal = ctl.Value;
		}
		#endregion
	}
}
