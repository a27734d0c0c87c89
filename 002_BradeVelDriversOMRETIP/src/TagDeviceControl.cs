/*
 * Provides a Windows Forms editor for one device address of this driver. The user either types an
 * address, choosing a device type from a drop-down and building the number with an on-screen hex
 * keypad, or enters a tag name through a separate dialog. Setting Group reads the model and
 * current address from m_api and fills the device-type list and the m_Tbl code table, so m_api
 * must be usable before Group is assigned. DoDataExchange(false) loads m_api["dev,address"] into
 * the fields, and DoDataExchange(true) validates the fields and writes the text back. Both return
 * 0 on success and 0xFFFFFFFF on failure. The NJ series takes a separate tag-only path.
 */
namespace BradeVel.Drivers.OMR_ETIP
{
    using System;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;
    using System.Resources;

    using BradeVel;
    using BradeVel.BaseClasses.EditDriver;
	using BradeVel.Drivers.OMR_ETIP;

	/// <summary>
	/// Driver edit control with two entry modes, chosen by rdSpecAddress and rdSpecTag. Only the
	/// panel of the active mode is enabled, and the load path sets the mode from what the stored
	/// address converts to.
	/// </summary>
	public class TagDeviceControl : BradeVel.BaseClasses.EditDriver.DriverControl
	{
        #region windows component.
        private System.Windows.Forms.GroupBox grpAddress;
		private System.Windows.Forms.RadioButton rdSpecAddress;
		private System.Windows.Forms.Panel AddressPanel;
		private System.Windows.Forms.ComboBox ComboDeviceType;
		private System.Windows.Forms.TextBox EditAddress;
		private System.Windows.Forms.Button BtnBack;
		private System.Windows.Forms.Button BtnA;
		private System.Windows.Forms.Button BtnB;
		private System.Windows.Forms.Button BtnC;
		private System.Windows.Forms.Button BtnD;
		private System.Windows.Forms.Button BtnE;
		private System.Windows.Forms.Button BtnF;
		private System.Windows.Forms.Button BtnDot;
		private System.Windows.Forms.Button BtnClr;
		private System.Windows.Forms.Button Btn7;
		private System.Windows.Forms.Button Btn8;
		private System.Windows.Forms.Button Btn9;
		private System.Windows.Forms.Button Btn4;
		private System.Windows.Forms.Button Btn5;
		private System.Windows.Forms.Button Btn6;
		private System.Windows.Forms.Button Btn1;
		private System.Windows.Forms.Button Btn2;
		private System.Windows.Forms.Button Btn3;
		private System.Windows.Forms.Button Btn0;
		private System.Windows.Forms.GroupBox grpTag;
		private System.Windows.Forms.RadioButton rdSpecTag;
		private System.Windows.Forms.Panel TagPanel;
		private System.Windows.Forms.TextBox edTagName;
		private System.Windows.Forms.Button bnTagName;
		private System.Windows.Forms.Button BtnEnt;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region User defined variables
		/// <summary Keywords="">デバイスタイプのテーブル</summary>
		public System.Collections.Hashtable m_Tbl;
		/// <summary>
		/// Tag data for the device's maker code, filled by EXTFile.GetTagData during a load and
		/// passed by reference to the TagInput dialog.
		/// </summary>
		private TagData m_TagData;
		#endregion

		/// <summary>
		/// Reads and writes the tag text box directly, so a value set here is what a later save
		/// trims and validates in tag mode.
		/// </summary>
		public string TagName
		{
		    set
		    {
		        edTagName.Text = value;
		    }
		    get
		    {
		        return(edTagName.Text);
		    }
		}

		#region DLL import
		/// <summary>
		/// Used with argument 0 to give an audible signal whenever a save rejects the input.
		/// </summary>
		[DllImport("user32.dll")]
		static extern int MessageBeep(uint n);
		#endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TagDeviceControl()
		{
			// windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// コンボボックスのアイテムを追加するために使用するテーブルの生成
			m_Tbl = new System.Collections.Hashtable();
		}

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">
        /// マネージ リソースが破棄される場合 true、破棄されない場合は false。
        /// </param>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region ウィンドウ アクセサ コードとアプリケーション ウィンドウを生成するコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(TagDeviceControl));
            this.BtnBack = new System.Windows.Forms.Button();
            this.BtnA = new System.Windows.Forms.Button();
            this.BtnB = new System.Windows.Forms.Button();
            this.BtnC = new System.Windows.Forms.Button();
            this.BtnF = new System.Windows.Forms.Button();
            this.BtnE = new System.Windows.Forms.Button();
            this.BtnD = new System.Windows.Forms.Button();
            this.Btn6 = new System.Windows.Forms.Button();
            this.Btn5 = new System.Windows.Forms.Button();
            this.Btn4 = new System.Windows.Forms.Button();
            this.Btn9 = new System.Windows.Forms.Button();
            this.Btn8 = new System.Windows.Forms.Button();
            this.Btn7 = new System.Windows.Forms.Button();
            this.BtnClr = new System.Windows.Forms.Button();
            this.BtnEnt = new System.Windows.Forms.Button();
            this.Btn0 = new System.Windows.Forms.Button();
            this.Btn3 = new System.Windows.Forms.Button();
            this.Btn2 = new System.Windows.Forms.Button();
            this.Btn1 = new System.Windows.Forms.Button();
            this.BtnDot = new System.Windows.Forms.Button();
            this.rdSpecAddress = new System.Windows.Forms.RadioButton();
            this.rdSpecTag = new System.Windows.Forms.RadioButton();
            this.grpAddress = new System.Windows.Forms.GroupBox();
            this.AddressPanel = new System.Windows.Forms.Panel();
            this.EditAddress = new System.Windows.Forms.TextBox();
            this.ComboDeviceType = new System.Windows.Forms.ComboBox();
            this.grpTag = new System.Windows.Forms.GroupBox();
            this.TagPanel = new System.Windows.Forms.Panel();
            this.bnTagName = new System.Windows.Forms.Button();
            this.edTagName = new System.Windows.Forms.TextBox();
            this.grpAddress.SuspendLayout();
            this.AddressPanel.SuspendLayout();
            this.grpTag.SuspendLayout();
            this.TagPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnBack
            // 
            this.BtnBack.AccessibleDescription = resources.GetString("BtnBack.AccessibleDescription");
            this.BtnBack.AccessibleName = resources.GetString("BtnBack.AccessibleName");
            this.BtnBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnBack.Anchor")));
            this.BtnBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnBack.BackgroundImage")));
            this.BtnBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnBack.Dock")));
            this.BtnBack.Enabled = ((bool)(resources.GetObject("BtnBack.Enabled")));
            this.BtnBack.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnBack.FlatStyle")));
            this.BtnBack.Font = ((System.Drawing.Font)(resources.GetObject("BtnBack.Font")));
            this.BtnBack.Image = ((System.Drawing.Image)(resources.GetObject("BtnBack.Image")));
            this.BtnBack.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnBack.ImageAlign")));
            this.BtnBack.ImageIndex = ((int)(resources.GetObject("BtnBack.ImageIndex")));
            this.BtnBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnBack.ImeMode")));
            this.BtnBack.Location = ((System.Drawing.Point)(resources.GetObject("BtnBack.Location")));
            this.BtnBack.Name = "BtnBack";
            this.BtnBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnBack.RightToLeft")));
            this.BtnBack.Size = ((System.Drawing.Size)(resources.GetObject("BtnBack.Size")));
            this.BtnBack.TabIndex = ((int)(resources.GetObject("BtnBack.TabIndex")));
            this.BtnBack.Text = resources.GetString("BtnBack.Text");
            this.BtnBack.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnBack.TextAlign")));
            this.BtnBack.Visible = ((bool)(resources.GetObject("BtnBack.Visible")));
            this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
            // 
            // BtnA
            // 
            this.BtnA.AccessibleDescription = resources.GetString("BtnA.AccessibleDescription");
            this.BtnA.AccessibleName = resources.GetString("BtnA.AccessibleName");
            this.BtnA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnA.Anchor")));
            this.BtnA.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnA.BackgroundImage")));
            this.BtnA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnA.Dock")));
            this.BtnA.Enabled = ((bool)(resources.GetObject("BtnA.Enabled")));
            this.BtnA.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnA.FlatStyle")));
            this.BtnA.Font = ((System.Drawing.Font)(resources.GetObject("BtnA.Font")));
            this.BtnA.Image = ((System.Drawing.Image)(resources.GetObject("BtnA.Image")));
            this.BtnA.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnA.ImageAlign")));
            this.BtnA.ImageIndex = ((int)(resources.GetObject("BtnA.ImageIndex")));
            this.BtnA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnA.ImeMode")));
            this.BtnA.Location = ((System.Drawing.Point)(resources.GetObject("BtnA.Location")));
            this.BtnA.Name = "BtnA";
            this.BtnA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnA.RightToLeft")));
            this.BtnA.Size = ((System.Drawing.Size)(resources.GetObject("BtnA.Size")));
            this.BtnA.TabIndex = ((int)(resources.GetObject("BtnA.TabIndex")));
            this.BtnA.Text = resources.GetString("BtnA.Text");
            this.BtnA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnA.TextAlign")));
            this.BtnA.Visible = ((bool)(resources.GetObject("BtnA.Visible")));
            this.BtnA.Click += new System.EventHandler(this.BtnA_Click);
            // 
            // BtnB
            // 
            this.BtnB.AccessibleDescription = resources.GetString("BtnB.AccessibleDescription");
            this.BtnB.AccessibleName = resources.GetString("BtnB.AccessibleName");
            this.BtnB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnB.Anchor")));
            this.BtnB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnB.BackgroundImage")));
            this.BtnB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnB.Dock")));
            this.BtnB.Enabled = ((bool)(resources.GetObject("BtnB.Enabled")));
            this.BtnB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnB.FlatStyle")));
            this.BtnB.Font = ((System.Drawing.Font)(resources.GetObject("BtnB.Font")));
            this.BtnB.Image = ((System.Drawing.Image)(resources.GetObject("BtnB.Image")));
            this.BtnB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnB.ImageAlign")));
            this.BtnB.ImageIndex = ((int)(resources.GetObject("BtnB.ImageIndex")));
            this.BtnB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnB.ImeMode")));
            this.BtnB.Location = ((System.Drawing.Point)(resources.GetObject("BtnB.Location")));
            this.BtnB.Name = "BtnB";
            this.BtnB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnB.RightToLeft")));
            this.BtnB.Size = ((System.Drawing.Size)(resources.GetObject("BtnB.Size")));
            this.BtnB.TabIndex = ((int)(resources.GetObject("BtnB.TabIndex")));
            this.BtnB.Text = resources.GetString("BtnB.Text");
            this.BtnB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnB.TextAlign")));
            this.BtnB.Visible = ((bool)(resources.GetObject("BtnB.Visible")));
            this.BtnB.Click += new System.EventHandler(this.BtnB_Click);
            // 
            // BtnC
            // 
            this.BtnC.AccessibleDescription = resources.GetString("BtnC.AccessibleDescription");
            this.BtnC.AccessibleName = resources.GetString("BtnC.AccessibleName");
            this.BtnC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnC.Anchor")));
            this.BtnC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnC.BackgroundImage")));
            this.BtnC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnC.Dock")));
            this.BtnC.Enabled = ((bool)(resources.GetObject("BtnC.Enabled")));
            this.BtnC.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnC.FlatStyle")));
            this.BtnC.Font = ((System.Drawing.Font)(resources.GetObject("BtnC.Font")));
            this.BtnC.Image = ((System.Drawing.Image)(resources.GetObject("BtnC.Image")));
            this.BtnC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnC.ImageAlign")));
            this.BtnC.ImageIndex = ((int)(resources.GetObject("BtnC.ImageIndex")));
            this.BtnC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnC.ImeMode")));
            this.BtnC.Location = ((System.Drawing.Point)(resources.GetObject("BtnC.Location")));
            this.BtnC.Name = "BtnC";
            this.BtnC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnC.RightToLeft")));
            this.BtnC.Size = ((System.Drawing.Size)(resources.GetObject("BtnC.Size")));
            this.BtnC.TabIndex = ((int)(resources.GetObject("BtnC.TabIndex")));
            this.BtnC.Text = resources.GetString("BtnC.Text");
            this.BtnC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnC.TextAlign")));
            this.BtnC.Visible = ((bool)(resources.GetObject("BtnC.Visible")));
            this.BtnC.Click += new System.EventHandler(this.BtnC_Click);
            // 
            // BtnF
            // 
            this.BtnF.AccessibleDescription = resources.GetString("BtnF.AccessibleDescription");
            this.BtnF.AccessibleName = resources.GetString("BtnF.AccessibleName");
            this.BtnF.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnF.Anchor")));
            this.BtnF.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnF.BackgroundImage")));
            this.BtnF.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnF.Dock")));
            this.BtnF.Enabled = ((bool)(resources.GetObject("BtnF.Enabled")));
            this.BtnF.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnF.FlatStyle")));
            this.BtnF.Font = ((System.Drawing.Font)(resources.GetObject("BtnF.Font")));
            this.BtnF.Image = ((System.Drawing.Image)(resources.GetObject("BtnF.Image")));
            this.BtnF.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnF.ImageAlign")));
            this.BtnF.ImageIndex = ((int)(resources.GetObject("BtnF.ImageIndex")));
            this.BtnF.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnF.ImeMode")));
            this.BtnF.Location = ((System.Drawing.Point)(resources.GetObject("BtnF.Location")));
            this.BtnF.Name = "BtnF";
            this.BtnF.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnF.RightToLeft")));
            this.BtnF.Size = ((System.Drawing.Size)(resources.GetObject("BtnF.Size")));
            this.BtnF.TabIndex = ((int)(resources.GetObject("BtnF.TabIndex")));
            this.BtnF.Text = resources.GetString("BtnF.Text");
            this.BtnF.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnF.TextAlign")));
            this.BtnF.Visible = ((bool)(resources.GetObject("BtnF.Visible")));
            this.BtnF.Click += new System.EventHandler(this.BtnF_Click);
            // 
            // BtnE
            // 
            this.BtnE.AccessibleDescription = resources.GetString("BtnE.AccessibleDescription");
            this.BtnE.AccessibleName = resources.GetString("BtnE.AccessibleName");
            this.BtnE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnE.Anchor")));
            this.BtnE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnE.BackgroundImage")));
            this.BtnE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnE.Dock")));
            this.BtnE.Enabled = ((bool)(resources.GetObject("BtnE.Enabled")));
            this.BtnE.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnE.FlatStyle")));
            this.BtnE.Font = ((System.Drawing.Font)(resources.GetObject("BtnE.Font")));
            this.BtnE.Image = ((System.Drawing.Image)(resources.GetObject("BtnE.Image")));
            this.BtnE.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnE.ImageAlign")));
            this.BtnE.ImageIndex = ((int)(resources.GetObject("BtnE.ImageIndex")));
            this.BtnE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnE.ImeMode")));
            this.BtnE.Location = ((System.Drawing.Point)(resources.GetObject("BtnE.Location")));
            this.BtnE.Name = "BtnE";
            this.BtnE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnE.RightToLeft")));
            this.BtnE.Size = ((System.Drawing.Size)(resources.GetObject("BtnE.Size")));
            this.BtnE.TabIndex = ((int)(resources.GetObject("BtnE.TabIndex")));
            this.BtnE.Text = resources.GetString("BtnE.Text");
            this.BtnE.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnE.TextAlign")));
            this.BtnE.Visible = ((bool)(resources.GetObject("BtnE.Visible")));
            this.BtnE.Click += new System.EventHandler(this.BtnE_Click);
            // 
            // BtnD
            // 
            this.BtnD.AccessibleDescription = resources.GetString("BtnD.AccessibleDescription");
            this.BtnD.AccessibleName = resources.GetString("BtnD.AccessibleName");
            this.BtnD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnD.Anchor")));
            this.BtnD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnD.BackgroundImage")));
            this.BtnD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnD.Dock")));
            this.BtnD.Enabled = ((bool)(resources.GetObject("BtnD.Enabled")));
            this.BtnD.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnD.FlatStyle")));
            this.BtnD.Font = ((System.Drawing.Font)(resources.GetObject("BtnD.Font")));
            this.BtnD.Image = ((System.Drawing.Image)(resources.GetObject("BtnD.Image")));
            this.BtnD.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnD.ImageAlign")));
            this.BtnD.ImageIndex = ((int)(resources.GetObject("BtnD.ImageIndex")));
            this.BtnD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnD.ImeMode")));
            this.BtnD.Location = ((System.Drawing.Point)(resources.GetObject("BtnD.Location")));
            this.BtnD.Name = "BtnD";
            this.BtnD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnD.RightToLeft")));
            this.BtnD.Size = ((System.Drawing.Size)(resources.GetObject("BtnD.Size")));
            this.BtnD.TabIndex = ((int)(resources.GetObject("BtnD.TabIndex")));
            this.BtnD.Text = resources.GetString("BtnD.Text");
            this.BtnD.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnD.TextAlign")));
            this.BtnD.Visible = ((bool)(resources.GetObject("BtnD.Visible")));
            this.BtnD.Click += new System.EventHandler(this.BtnD_Click);
            // 
            // Btn6
            // 
            this.Btn6.AccessibleDescription = resources.GetString("Btn6.AccessibleDescription");
            this.Btn6.AccessibleName = resources.GetString("Btn6.AccessibleName");
            this.Btn6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn6.Anchor")));
            this.Btn6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn6.BackgroundImage")));
            this.Btn6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn6.Dock")));
            this.Btn6.Enabled = ((bool)(resources.GetObject("Btn6.Enabled")));
            this.Btn6.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn6.FlatStyle")));
            this.Btn6.Font = ((System.Drawing.Font)(resources.GetObject("Btn6.Font")));
            this.Btn6.Image = ((System.Drawing.Image)(resources.GetObject("Btn6.Image")));
            this.Btn6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn6.ImageAlign")));
            this.Btn6.ImageIndex = ((int)(resources.GetObject("Btn6.ImageIndex")));
            this.Btn6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn6.ImeMode")));
            this.Btn6.Location = ((System.Drawing.Point)(resources.GetObject("Btn6.Location")));
            this.Btn6.Name = "Btn6";
            this.Btn6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn6.RightToLeft")));
            this.Btn6.Size = ((System.Drawing.Size)(resources.GetObject("Btn6.Size")));
            this.Btn6.TabIndex = ((int)(resources.GetObject("Btn6.TabIndex")));
            this.Btn6.Text = resources.GetString("Btn6.Text");
            this.Btn6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn6.TextAlign")));
            this.Btn6.Visible = ((bool)(resources.GetObject("Btn6.Visible")));
            this.Btn6.Click += new System.EventHandler(this.Btn6_Click);
            // 
            // Btn5
            // 
            this.Btn5.AccessibleDescription = resources.GetString("Btn5.AccessibleDescription");
            this.Btn5.AccessibleName = resources.GetString("Btn5.AccessibleName");
            this.Btn5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn5.Anchor")));
            this.Btn5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn5.BackgroundImage")));
            this.Btn5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn5.Dock")));
            this.Btn5.Enabled = ((bool)(resources.GetObject("Btn5.Enabled")));
            this.Btn5.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn5.FlatStyle")));
            this.Btn5.Font = ((System.Drawing.Font)(resources.GetObject("Btn5.Font")));
            this.Btn5.Image = ((System.Drawing.Image)(resources.GetObject("Btn5.Image")));
            this.Btn5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn5.ImageAlign")));
            this.Btn5.ImageIndex = ((int)(resources.GetObject("Btn5.ImageIndex")));
            this.Btn5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn5.ImeMode")));
            this.Btn5.Location = ((System.Drawing.Point)(resources.GetObject("Btn5.Location")));
            this.Btn5.Name = "Btn5";
            this.Btn5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn5.RightToLeft")));
            this.Btn5.Size = ((System.Drawing.Size)(resources.GetObject("Btn5.Size")));
            this.Btn5.TabIndex = ((int)(resources.GetObject("Btn5.TabIndex")));
            this.Btn5.Text = resources.GetString("Btn5.Text");
            this.Btn5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn5.TextAlign")));
            this.Btn5.Visible = ((bool)(resources.GetObject("Btn5.Visible")));
            this.Btn5.Click += new System.EventHandler(this.Btn5_Click);
            // 
            // Btn4
            // 
            this.Btn4.AccessibleDescription = resources.GetString("Btn4.AccessibleDescription");
            this.Btn4.AccessibleName = resources.GetString("Btn4.AccessibleName");
            this.Btn4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn4.Anchor")));
            this.Btn4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn4.BackgroundImage")));
            this.Btn4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn4.Dock")));
            this.Btn4.Enabled = ((bool)(resources.GetObject("Btn4.Enabled")));
            this.Btn4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn4.FlatStyle")));
            this.Btn4.Font = ((System.Drawing.Font)(resources.GetObject("Btn4.Font")));
            this.Btn4.Image = ((System.Drawing.Image)(resources.GetObject("Btn4.Image")));
            this.Btn4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn4.ImageAlign")));
            this.Btn4.ImageIndex = ((int)(resources.GetObject("Btn4.ImageIndex")));
            this.Btn4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn4.ImeMode")));
            this.Btn4.Location = ((System.Drawing.Point)(resources.GetObject("Btn4.Location")));
            this.Btn4.Name = "Btn4";
            this.Btn4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn4.RightToLeft")));
            this.Btn4.Size = ((System.Drawing.Size)(resources.GetObject("Btn4.Size")));
            this.Btn4.TabIndex = ((int)(resources.GetObject("Btn4.TabIndex")));
            this.Btn4.Text = resources.GetString("Btn4.Text");
            this.Btn4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn4.TextAlign")));
            this.Btn4.Visible = ((bool)(resources.GetObject("Btn4.Visible")));
            this.Btn4.Click += new System.EventHandler(this.Btn4_Click);
            // 
            // Btn9
            // 
            this.Btn9.AccessibleDescription = resources.GetString("Btn9.AccessibleDescription");
            this.Btn9.AccessibleName = resources.GetString("Btn9.AccessibleName");
            this.Btn9.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn9.Anchor")));
            this.Btn9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn9.BackgroundImage")));
            this.Btn9.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn9.Dock")));
            this.Btn9.Enabled = ((bool)(resources.GetObject("Btn9.Enabled")));
            this.Btn9.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn9.FlatStyle")));
            this.Btn9.Font = ((System.Drawing.Font)(resources.GetObject("Btn9.Font")));
            this.Btn9.Image = ((System.Drawing.Image)(resources.GetObject("Btn9.Image")));
            this.Btn9.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn9.ImageAlign")));
            this.Btn9.ImageIndex = ((int)(resources.GetObject("Btn9.ImageIndex")));
            this.Btn9.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn9.ImeMode")));
            this.Btn9.Location = ((System.Drawing.Point)(resources.GetObject("Btn9.Location")));
            this.Btn9.Name = "Btn9";
            this.Btn9.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn9.RightToLeft")));
            this.Btn9.Size = ((System.Drawing.Size)(resources.GetObject("Btn9.Size")));
            this.Btn9.TabIndex = ((int)(resources.GetObject("Btn9.TabIndex")));
            this.Btn9.Text = resources.GetString("Btn9.Text");
            this.Btn9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn9.TextAlign")));
            this.Btn9.Visible = ((bool)(resources.GetObject("Btn9.Visible")));
            this.Btn9.Click += new System.EventHandler(this.Btn9_Click);
            // 
            // Btn8
            // 
            this.Btn8.AccessibleDescription = resources.GetString("Btn8.AccessibleDescription");
            this.Btn8.AccessibleName = resources.GetString("Btn8.AccessibleName");
            this.Btn8.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn8.Anchor")));
            this.Btn8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn8.BackgroundImage")));
            this.Btn8.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn8.Dock")));
            this.Btn8.Enabled = ((bool)(resources.GetObject("Btn8.Enabled")));
            this.Btn8.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn8.FlatStyle")));
            this.Btn8.Font = ((System.Drawing.Font)(resources.GetObject("Btn8.Font")));
            this.Btn8.Image = ((System.Drawing.Image)(resources.GetObject("Btn8.Image")));
            this.Btn8.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn8.ImageAlign")));
            this.Btn8.ImageIndex = ((int)(resources.GetObject("Btn8.ImageIndex")));
            this.Btn8.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn8.ImeMode")));
            this.Btn8.Location = ((System.Drawing.Point)(resources.GetObject("Btn8.Location")));
            this.Btn8.Name = "Btn8";
            this.Btn8.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn8.RightToLeft")));
            this.Btn8.Size = ((System.Drawing.Size)(resources.GetObject("Btn8.Size")));
            this.Btn8.TabIndex = ((int)(resources.GetObject("Btn8.TabIndex")));
            this.Btn8.Text = resources.GetString("Btn8.Text");
            this.Btn8.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn8.TextAlign")));
            this.Btn8.Visible = ((bool)(resources.GetObject("Btn8.Visible")));
            this.Btn8.Click += new System.EventHandler(this.Btn8_Click);
            // 
            // Btn7
            // 
            this.Btn7.AccessibleDescription = resources.GetString("Btn7.AccessibleDescription");
            this.Btn7.AccessibleName = resources.GetString("Btn7.AccessibleName");
            this.Btn7.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn7.Anchor")));
            this.Btn7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn7.BackgroundImage")));
            this.Btn7.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn7.Dock")));
            this.Btn7.Enabled = ((bool)(resources.GetObject("Btn7.Enabled")));
            this.Btn7.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn7.FlatStyle")));
            this.Btn7.Font = ((System.Drawing.Font)(resources.GetObject("Btn7.Font")));
            this.Btn7.Image = ((System.Drawing.Image)(resources.GetObject("Btn7.Image")));
            this.Btn7.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn7.ImageAlign")));
            this.Btn7.ImageIndex = ((int)(resources.GetObject("Btn7.ImageIndex")));
            this.Btn7.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn7.ImeMode")));
            this.Btn7.Location = ((System.Drawing.Point)(resources.GetObject("Btn7.Location")));
            this.Btn7.Name = "Btn7";
            this.Btn7.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn7.RightToLeft")));
            this.Btn7.Size = ((System.Drawing.Size)(resources.GetObject("Btn7.Size")));
            this.Btn7.TabIndex = ((int)(resources.GetObject("Btn7.TabIndex")));
            this.Btn7.Text = resources.GetString("Btn7.Text");
            this.Btn7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn7.TextAlign")));
            this.Btn7.Visible = ((bool)(resources.GetObject("Btn7.Visible")));
            this.Btn7.Click += new System.EventHandler(this.Btn7_Click);
            // 
            // BtnClr
            // 
            this.BtnClr.AccessibleDescription = resources.GetString("BtnClr.AccessibleDescription");
            this.BtnClr.AccessibleName = resources.GetString("BtnClr.AccessibleName");
            this.BtnClr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnClr.Anchor")));
            this.BtnClr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnClr.BackgroundImage")));
            this.BtnClr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnClr.Dock")));
            this.BtnClr.Enabled = ((bool)(resources.GetObject("BtnClr.Enabled")));
            this.BtnClr.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnClr.FlatStyle")));
            this.BtnClr.Font = ((System.Drawing.Font)(resources.GetObject("BtnClr.Font")));
            this.BtnClr.Image = ((System.Drawing.Image)(resources.GetObject("BtnClr.Image")));
            this.BtnClr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClr.ImageAlign")));
            this.BtnClr.ImageIndex = ((int)(resources.GetObject("BtnClr.ImageIndex")));
            this.BtnClr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnClr.ImeMode")));
            this.BtnClr.Location = ((System.Drawing.Point)(resources.GetObject("BtnClr.Location")));
            this.BtnClr.Name = "BtnClr";
            this.BtnClr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnClr.RightToLeft")));
            this.BtnClr.Size = ((System.Drawing.Size)(resources.GetObject("BtnClr.Size")));
            this.BtnClr.TabIndex = ((int)(resources.GetObject("BtnClr.TabIndex")));
            this.BtnClr.Text = resources.GetString("BtnClr.Text");
            this.BtnClr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClr.TextAlign")));
            this.BtnClr.Visible = ((bool)(resources.GetObject("BtnClr.Visible")));
            this.BtnClr.Click += new System.EventHandler(this.BtnClr_Click);
            // 
            // BtnEnt
            // 
            this.BtnEnt.AccessibleDescription = resources.GetString("BtnEnt.AccessibleDescription");
            this.BtnEnt.AccessibleName = resources.GetString("BtnEnt.AccessibleName");
            this.BtnEnt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnEnt.Anchor")));
            this.BtnEnt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnEnt.BackgroundImage")));
            this.BtnEnt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnEnt.Dock")));
            this.BtnEnt.Enabled = ((bool)(resources.GetObject("BtnEnt.Enabled")));
            this.BtnEnt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnEnt.FlatStyle")));
            this.BtnEnt.Font = ((System.Drawing.Font)(resources.GetObject("BtnEnt.Font")));
            this.BtnEnt.Image = ((System.Drawing.Image)(resources.GetObject("BtnEnt.Image")));
            this.BtnEnt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnEnt.ImageAlign")));
            this.BtnEnt.ImageIndex = ((int)(resources.GetObject("BtnEnt.ImageIndex")));
            this.BtnEnt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnEnt.ImeMode")));
            this.BtnEnt.Location = ((System.Drawing.Point)(resources.GetObject("BtnEnt.Location")));
            this.BtnEnt.Name = "BtnEnt";
            this.BtnEnt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnEnt.RightToLeft")));
            this.BtnEnt.Size = ((System.Drawing.Size)(resources.GetObject("BtnEnt.Size")));
            this.BtnEnt.TabIndex = ((int)(resources.GetObject("BtnEnt.TabIndex")));
            this.BtnEnt.Text = resources.GetString("BtnEnt.Text");
            this.BtnEnt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnEnt.TextAlign")));
            this.BtnEnt.Visible = ((bool)(resources.GetObject("BtnEnt.Visible")));
            this.BtnEnt.Click += new System.EventHandler(this.BtnEnt_Click);
            // 
            // Btn0
            // 
            this.Btn0.AccessibleDescription = resources.GetString("Btn0.AccessibleDescription");
            this.Btn0.AccessibleName = resources.GetString("Btn0.AccessibleName");
            this.Btn0.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn0.Anchor")));
            this.Btn0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn0.BackgroundImage")));
            this.Btn0.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn0.Dock")));
            this.Btn0.Enabled = ((bool)(resources.GetObject("Btn0.Enabled")));
            this.Btn0.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn0.FlatStyle")));
            this.Btn0.Font = ((System.Drawing.Font)(resources.GetObject("Btn0.Font")));
            this.Btn0.Image = ((System.Drawing.Image)(resources.GetObject("Btn0.Image")));
            this.Btn0.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn0.ImageAlign")));
            this.Btn0.ImageIndex = ((int)(resources.GetObject("Btn0.ImageIndex")));
            this.Btn0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn0.ImeMode")));
            this.Btn0.Location = ((System.Drawing.Point)(resources.GetObject("Btn0.Location")));
            this.Btn0.Name = "Btn0";
            this.Btn0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn0.RightToLeft")));
            this.Btn0.Size = ((System.Drawing.Size)(resources.GetObject("Btn0.Size")));
            this.Btn0.TabIndex = ((int)(resources.GetObject("Btn0.TabIndex")));
            this.Btn0.Text = resources.GetString("Btn0.Text");
            this.Btn0.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn0.TextAlign")));
            this.Btn0.Visible = ((bool)(resources.GetObject("Btn0.Visible")));
            this.Btn0.Click += new System.EventHandler(this.Btn0_Click);
            // 
            // Btn3
            // 
            this.Btn3.AccessibleDescription = resources.GetString("Btn3.AccessibleDescription");
            this.Btn3.AccessibleName = resources.GetString("Btn3.AccessibleName");
            this.Btn3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn3.Anchor")));
            this.Btn3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn3.BackgroundImage")));
            this.Btn3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn3.Dock")));
            this.Btn3.Enabled = ((bool)(resources.GetObject("Btn3.Enabled")));
            this.Btn3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn3.FlatStyle")));
            this.Btn3.Font = ((System.Drawing.Font)(resources.GetObject("Btn3.Font")));
            this.Btn3.Image = ((System.Drawing.Image)(resources.GetObject("Btn3.Image")));
            this.Btn3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn3.ImageAlign")));
            this.Btn3.ImageIndex = ((int)(resources.GetObject("Btn3.ImageIndex")));
            this.Btn3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn3.ImeMode")));
            this.Btn3.Location = ((System.Drawing.Point)(resources.GetObject("Btn3.Location")));
            this.Btn3.Name = "Btn3";
            this.Btn3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn3.RightToLeft")));
            this.Btn3.Size = ((System.Drawing.Size)(resources.GetObject("Btn3.Size")));
            this.Btn3.TabIndex = ((int)(resources.GetObject("Btn3.TabIndex")));
            this.Btn3.Text = resources.GetString("Btn3.Text");
            this.Btn3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn3.TextAlign")));
            this.Btn3.Visible = ((bool)(resources.GetObject("Btn3.Visible")));
            this.Btn3.Click += new System.EventHandler(this.Btn3_Click);
            // 
            // Btn2
            // 
            this.Btn2.AccessibleDescription = resources.GetString("Btn2.AccessibleDescription");
            this.Btn2.AccessibleName = resources.GetString("Btn2.AccessibleName");
            this.Btn2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn2.Anchor")));
            this.Btn2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn2.BackgroundImage")));
            this.Btn2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn2.Dock")));
            this.Btn2.Enabled = ((bool)(resources.GetObject("Btn2.Enabled")));
            this.Btn2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn2.FlatStyle")));
            this.Btn2.Font = ((System.Drawing.Font)(resources.GetObject("Btn2.Font")));
            this.Btn2.Image = ((System.Drawing.Image)(resources.GetObject("Btn2.Image")));
            this.Btn2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn2.ImageAlign")));
            this.Btn2.ImageIndex = ((int)(resources.GetObject("Btn2.ImageIndex")));
            this.Btn2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn2.ImeMode")));
            this.Btn2.Location = ((System.Drawing.Point)(resources.GetObject("Btn2.Location")));
            this.Btn2.Name = "Btn2";
            this.Btn2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn2.RightToLeft")));
            this.Btn2.Size = ((System.Drawing.Size)(resources.GetObject("Btn2.Size")));
            this.Btn2.TabIndex = ((int)(resources.GetObject("Btn2.TabIndex")));
            this.Btn2.Text = resources.GetString("Btn2.Text");
            this.Btn2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn2.TextAlign")));
            this.Btn2.Visible = ((bool)(resources.GetObject("Btn2.Visible")));
            this.Btn2.Click += new System.EventHandler(this.Btn2_Click);
            // 
            // Btn1
            // 
            this.Btn1.AccessibleDescription = resources.GetString("Btn1.AccessibleDescription");
            this.Btn1.AccessibleName = resources.GetString("Btn1.AccessibleName");
            this.Btn1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Btn1.Anchor")));
            this.Btn1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Btn1.BackgroundImage")));
            this.Btn1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Btn1.Dock")));
            this.Btn1.Enabled = ((bool)(resources.GetObject("Btn1.Enabled")));
            this.Btn1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("Btn1.FlatStyle")));
            this.Btn1.Font = ((System.Drawing.Font)(resources.GetObject("Btn1.Font")));
            this.Btn1.Image = ((System.Drawing.Image)(resources.GetObject("Btn1.Image")));
            this.Btn1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn1.ImageAlign")));
            this.Btn1.ImageIndex = ((int)(resources.GetObject("Btn1.ImageIndex")));
            this.Btn1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Btn1.ImeMode")));
            this.Btn1.Location = ((System.Drawing.Point)(resources.GetObject("Btn1.Location")));
            this.Btn1.Name = "Btn1";
            this.Btn1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Btn1.RightToLeft")));
            this.Btn1.Size = ((System.Drawing.Size)(resources.GetObject("Btn1.Size")));
            this.Btn1.TabIndex = ((int)(resources.GetObject("Btn1.TabIndex")));
            this.Btn1.Text = resources.GetString("Btn1.Text");
            this.Btn1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Btn1.TextAlign")));
            this.Btn1.Visible = ((bool)(resources.GetObject("Btn1.Visible")));
            this.Btn1.Click += new System.EventHandler(this.Btn1_Click);
            // 
            // BtnDot
            // 
            this.BtnDot.AccessibleDescription = resources.GetString("BtnDot.AccessibleDescription");
            this.BtnDot.AccessibleName = resources.GetString("BtnDot.AccessibleName");
            this.BtnDot.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnDot.Anchor")));
            this.BtnDot.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnDot.BackgroundImage")));
            this.BtnDot.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnDot.Dock")));
            this.BtnDot.Enabled = ((bool)(resources.GetObject("BtnDot.Enabled")));
            this.BtnDot.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnDot.FlatStyle")));
            this.BtnDot.Font = ((System.Drawing.Font)(resources.GetObject("BtnDot.Font")));
            this.BtnDot.Image = ((System.Drawing.Image)(resources.GetObject("BtnDot.Image")));
            this.BtnDot.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnDot.ImageAlign")));
            this.BtnDot.ImageIndex = ((int)(resources.GetObject("BtnDot.ImageIndex")));
            this.BtnDot.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnDot.ImeMode")));
            this.BtnDot.Location = ((System.Drawing.Point)(resources.GetObject("BtnDot.Location")));
            this.BtnDot.Name = "BtnDot";
            this.BtnDot.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnDot.RightToLeft")));
            this.BtnDot.Size = ((System.Drawing.Size)(resources.GetObject("BtnDot.Size")));
            this.BtnDot.TabIndex = ((int)(resources.GetObject("BtnDot.TabIndex")));
            this.BtnDot.Text = resources.GetString("BtnDot.Text");
            this.BtnDot.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnDot.TextAlign")));
            this.BtnDot.Visible = ((bool)(resources.GetObject("BtnDot.Visible")));
            this.BtnDot.Click += new System.EventHandler(this.BtnDot_Click);
            // 
            // rdSpecAddress
            // 
            this.rdSpecAddress.AccessibleDescription = resources.GetString("rdSpecAddress.AccessibleDescription");
            this.rdSpecAddress.AccessibleName = resources.GetString("rdSpecAddress.AccessibleName");
            this.rdSpecAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdSpecAddress.Anchor")));
            this.rdSpecAddress.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdSpecAddress.Appearance")));
            this.rdSpecAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdSpecAddress.BackgroundImage")));
            this.rdSpecAddress.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecAddress.CheckAlign")));
            this.rdSpecAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdSpecAddress.Dock")));
            this.rdSpecAddress.Enabled = ((bool)(resources.GetObject("rdSpecAddress.Enabled")));
            this.rdSpecAddress.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdSpecAddress.FlatStyle")));
            this.rdSpecAddress.Font = ((System.Drawing.Font)(resources.GetObject("rdSpecAddress.Font")));
            this.rdSpecAddress.Image = ((System.Drawing.Image)(resources.GetObject("rdSpecAddress.Image")));
            this.rdSpecAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecAddress.ImageAlign")));
            this.rdSpecAddress.ImageIndex = ((int)(resources.GetObject("rdSpecAddress.ImageIndex")));
            this.rdSpecAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdSpecAddress.ImeMode")));
            this.rdSpecAddress.Location = ((System.Drawing.Point)(resources.GetObject("rdSpecAddress.Location")));
            this.rdSpecAddress.Name = "rdSpecAddress";
            this.rdSpecAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdSpecAddress.RightToLeft")));
            this.rdSpecAddress.Size = ((System.Drawing.Size)(resources.GetObject("rdSpecAddress.Size")));
            this.rdSpecAddress.TabIndex = ((int)(resources.GetObject("rdSpecAddress.TabIndex")));
            this.rdSpecAddress.TabStop = true;
            this.rdSpecAddress.Text = resources.GetString("rdSpecAddress.Text");
            this.rdSpecAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecAddress.TextAlign")));
            this.rdSpecAddress.Visible = ((bool)(resources.GetObject("rdSpecAddress.Visible")));
            this.rdSpecAddress.Click += new System.EventHandler(this.RadioSpecAddress_Click);
            // 
            // rdSpecTag
            // 
            this.rdSpecTag.AccessibleDescription = resources.GetString("rdSpecTag.AccessibleDescription");
            this.rdSpecTag.AccessibleName = resources.GetString("rdSpecTag.AccessibleName");
            this.rdSpecTag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdSpecTag.Anchor")));
            this.rdSpecTag.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdSpecTag.Appearance")));
            this.rdSpecTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdSpecTag.BackgroundImage")));
            this.rdSpecTag.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecTag.CheckAlign")));
            this.rdSpecTag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdSpecTag.Dock")));
            this.rdSpecTag.Enabled = ((bool)(resources.GetObject("rdSpecTag.Enabled")));
            this.rdSpecTag.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdSpecTag.FlatStyle")));
            this.rdSpecTag.Font = ((System.Drawing.Font)(resources.GetObject("rdSpecTag.Font")));
            this.rdSpecTag.Image = ((System.Drawing.Image)(resources.GetObject("rdSpecTag.Image")));
            this.rdSpecTag.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecTag.ImageAlign")));
            this.rdSpecTag.ImageIndex = ((int)(resources.GetObject("rdSpecTag.ImageIndex")));
            this.rdSpecTag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdSpecTag.ImeMode")));
            this.rdSpecTag.Location = ((System.Drawing.Point)(resources.GetObject("rdSpecTag.Location")));
            this.rdSpecTag.Name = "rdSpecTag";
            this.rdSpecTag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdSpecTag.RightToLeft")));
            this.rdSpecTag.Size = ((System.Drawing.Size)(resources.GetObject("rdSpecTag.Size")));
            this.rdSpecTag.TabIndex = ((int)(resources.GetObject("rdSpecTag.TabIndex")));
            this.rdSpecTag.TabStop = true;
            this.rdSpecTag.Text = resources.GetString("rdSpecTag.Text");
            this.rdSpecTag.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSpecTag.TextAlign")));
            this.rdSpecTag.Visible = ((bool)(resources.GetObject("rdSpecTag.Visible")));
            this.rdSpecTag.Click += new System.EventHandler(this.RadioSpecTag_Click);
            // 
            // grpAddress
            // 
            this.grpAddress.AccessibleDescription = resources.GetString("grpAddress.AccessibleDescription");
            this.grpAddress.AccessibleName = resources.GetString("grpAddress.AccessibleName");
            this.grpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpAddress.Anchor")));
            this.grpAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpAddress.BackgroundImage")));
            this.grpAddress.Controls.Add(this.AddressPanel);
            this.grpAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpAddress.Dock")));
            this.grpAddress.Enabled = ((bool)(resources.GetObject("grpAddress.Enabled")));
            this.grpAddress.Font = ((System.Drawing.Font)(resources.GetObject("grpAddress.Font")));
            this.grpAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpAddress.ImeMode")));
            this.grpAddress.Location = ((System.Drawing.Point)(resources.GetObject("grpAddress.Location")));
            this.grpAddress.Name = "grpAddress";
            this.grpAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpAddress.RightToLeft")));
            this.grpAddress.Size = ((System.Drawing.Size)(resources.GetObject("grpAddress.Size")));
            this.grpAddress.TabIndex = ((int)(resources.GetObject("grpAddress.TabIndex")));
            this.grpAddress.TabStop = false;
            this.grpAddress.Text = resources.GetString("grpAddress.Text");
            this.grpAddress.Visible = ((bool)(resources.GetObject("grpAddress.Visible")));
            // 
            // AddressPanel
            // 
            this.AddressPanel.AccessibleDescription = resources.GetString("AddressPanel.AccessibleDescription");
            this.AddressPanel.AccessibleName = resources.GetString("AddressPanel.AccessibleName");
            this.AddressPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddressPanel.Anchor")));
            this.AddressPanel.AutoScroll = ((bool)(resources.GetObject("AddressPanel.AutoScroll")));
            this.AddressPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("AddressPanel.AutoScrollMargin")));
            this.AddressPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("AddressPanel.AutoScrollMinSize")));
            this.AddressPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AddressPanel.BackgroundImage")));
            this.AddressPanel.Controls.Add(this.EditAddress);
            this.AddressPanel.Controls.Add(this.ComboDeviceType);
            this.AddressPanel.Controls.Add(this.Btn6);
            this.AddressPanel.Controls.Add(this.Btn3);
            this.AddressPanel.Controls.Add(this.BtnBack);
            this.AddressPanel.Controls.Add(this.BtnA);
            this.AddressPanel.Controls.Add(this.BtnB);
            this.AddressPanel.Controls.Add(this.Btn2);
            this.AddressPanel.Controls.Add(this.BtnClr);
            this.AddressPanel.Controls.Add(this.Btn8);
            this.AddressPanel.Controls.Add(this.Btn5);
            this.AddressPanel.Controls.Add(this.Btn1);
            this.AddressPanel.Controls.Add(this.Btn4);
            this.AddressPanel.Controls.Add(this.BtnDot);
            this.AddressPanel.Controls.Add(this.Btn9);
            this.AddressPanel.Controls.Add(this.Btn7);
            this.AddressPanel.Controls.Add(this.Btn0);
            this.AddressPanel.Controls.Add(this.BtnC);
            this.AddressPanel.Controls.Add(this.BtnF);
            this.AddressPanel.Controls.Add(this.BtnE);
            this.AddressPanel.Controls.Add(this.BtnD);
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
            // EditAddress
            // 
            this.EditAddress.AccessibleDescription = resources.GetString("EditAddress.AccessibleDescription");
            this.EditAddress.AccessibleName = resources.GetString("EditAddress.AccessibleName");
            this.EditAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("EditAddress.Anchor")));
            this.EditAddress.AutoSize = ((bool)(resources.GetObject("EditAddress.AutoSize")));
            this.EditAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("EditAddress.BackgroundImage")));
            this.EditAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("EditAddress.Dock")));
            this.EditAddress.Enabled = ((bool)(resources.GetObject("EditAddress.Enabled")));
            this.EditAddress.Font = ((System.Drawing.Font)(resources.GetObject("EditAddress.Font")));
            this.EditAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("EditAddress.ImeMode")));
            this.EditAddress.Location = ((System.Drawing.Point)(resources.GetObject("EditAddress.Location")));
            this.EditAddress.MaxLength = ((int)(resources.GetObject("EditAddress.MaxLength")));
            this.EditAddress.Multiline = ((bool)(resources.GetObject("EditAddress.Multiline")));
            this.EditAddress.Name = "EditAddress";
            this.EditAddress.PasswordChar = ((char)(resources.GetObject("EditAddress.PasswordChar")));
            this.EditAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("EditAddress.RightToLeft")));
            this.EditAddress.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("EditAddress.ScrollBars")));
            this.EditAddress.Size = ((System.Drawing.Size)(resources.GetObject("EditAddress.Size")));
            this.EditAddress.TabIndex = ((int)(resources.GetObject("EditAddress.TabIndex")));
            this.EditAddress.Text = resources.GetString("EditAddress.Text");
            this.EditAddress.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("EditAddress.TextAlign")));
            this.EditAddress.Visible = ((bool)(resources.GetObject("EditAddress.Visible")));
            this.EditAddress.WordWrap = ((bool)(resources.GetObject("EditAddress.WordWrap")));
            // 
            // ComboDeviceType
            // 
            this.ComboDeviceType.AccessibleDescription = resources.GetString("ComboDeviceType.AccessibleDescription");
            this.ComboDeviceType.AccessibleName = resources.GetString("ComboDeviceType.AccessibleName");
            this.ComboDeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboDeviceType.Anchor")));
            this.ComboDeviceType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboDeviceType.BackgroundImage")));
            this.ComboDeviceType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboDeviceType.Dock")));
            this.ComboDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboDeviceType.Enabled = ((bool)(resources.GetObject("ComboDeviceType.Enabled")));
            this.ComboDeviceType.Font = ((System.Drawing.Font)(resources.GetObject("ComboDeviceType.Font")));
            this.ComboDeviceType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboDeviceType.ImeMode")));
            this.ComboDeviceType.IntegralHeight = ((bool)(resources.GetObject("ComboDeviceType.IntegralHeight")));
            this.ComboDeviceType.ItemHeight = ((int)(resources.GetObject("ComboDeviceType.ItemHeight")));
            this.ComboDeviceType.Location = ((System.Drawing.Point)(resources.GetObject("ComboDeviceType.Location")));
            this.ComboDeviceType.MaxDropDownItems = ((int)(resources.GetObject("ComboDeviceType.MaxDropDownItems")));
            this.ComboDeviceType.MaxLength = ((int)(resources.GetObject("ComboDeviceType.MaxLength")));
            this.ComboDeviceType.Name = "ComboDeviceType";
            this.ComboDeviceType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboDeviceType.RightToLeft")));
            this.ComboDeviceType.Size = ((System.Drawing.Size)(resources.GetObject("ComboDeviceType.Size")));
            this.ComboDeviceType.TabIndex = ((int)(resources.GetObject("ComboDeviceType.TabIndex")));
            this.ComboDeviceType.Text = resources.GetString("ComboDeviceType.Text");
            this.ComboDeviceType.Visible = ((bool)(resources.GetObject("ComboDeviceType.Visible")));
            // 
            // grpTag
            // 
            this.grpTag.AccessibleDescription = resources.GetString("grpTag.AccessibleDescription");
            this.grpTag.AccessibleName = resources.GetString("grpTag.AccessibleName");
            this.grpTag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpTag.Anchor")));
            this.grpTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpTag.BackgroundImage")));
            this.grpTag.Controls.Add(this.TagPanel);
            this.grpTag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpTag.Dock")));
            this.grpTag.Enabled = ((bool)(resources.GetObject("grpTag.Enabled")));
            this.grpTag.Font = ((System.Drawing.Font)(resources.GetObject("grpTag.Font")));
            this.grpTag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpTag.ImeMode")));
            this.grpTag.Location = ((System.Drawing.Point)(resources.GetObject("grpTag.Location")));
            this.grpTag.Name = "grpTag";
            this.grpTag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpTag.RightToLeft")));
            this.grpTag.Size = ((System.Drawing.Size)(resources.GetObject("grpTag.Size")));
            this.grpTag.TabIndex = ((int)(resources.GetObject("grpTag.TabIndex")));
            this.grpTag.TabStop = false;
            this.grpTag.Text = resources.GetString("grpTag.Text");
            this.grpTag.Visible = ((bool)(resources.GetObject("grpTag.Visible")));
            // 
            // TagPanel
            // 
            this.TagPanel.AccessibleDescription = resources.GetString("TagPanel.AccessibleDescription");
            this.TagPanel.AccessibleName = resources.GetString("TagPanel.AccessibleName");
            this.TagPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TagPanel.Anchor")));
            this.TagPanel.AutoScroll = ((bool)(resources.GetObject("TagPanel.AutoScroll")));
            this.TagPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TagPanel.AutoScrollMargin")));
            this.TagPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TagPanel.AutoScrollMinSize")));
            this.TagPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TagPanel.BackgroundImage")));
            this.TagPanel.Controls.Add(this.bnTagName);
            this.TagPanel.Controls.Add(this.edTagName);
            this.TagPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TagPanel.Dock")));
            this.TagPanel.Enabled = ((bool)(resources.GetObject("TagPanel.Enabled")));
            this.TagPanel.Font = ((System.Drawing.Font)(resources.GetObject("TagPanel.Font")));
            this.TagPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TagPanel.ImeMode")));
            this.TagPanel.Location = ((System.Drawing.Point)(resources.GetObject("TagPanel.Location")));
            this.TagPanel.Name = "TagPanel";
            this.TagPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TagPanel.RightToLeft")));
            this.TagPanel.Size = ((System.Drawing.Size)(resources.GetObject("TagPanel.Size")));
            this.TagPanel.TabIndex = ((int)(resources.GetObject("TagPanel.TabIndex")));
            this.TagPanel.Text = resources.GetString("TagPanel.Text");
            this.TagPanel.Visible = ((bool)(resources.GetObject("TagPanel.Visible")));
            // 
            // bnTagName
            // 
            this.bnTagName.AccessibleDescription = resources.GetString("bnTagName.AccessibleDescription");
            this.bnTagName.AccessibleName = resources.GetString("bnTagName.AccessibleName");
            this.bnTagName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnTagName.Anchor")));
            this.bnTagName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnTagName.BackgroundImage")));
            this.bnTagName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnTagName.Dock")));
            this.bnTagName.Enabled = ((bool)(resources.GetObject("bnTagName.Enabled")));
            this.bnTagName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnTagName.FlatStyle")));
            this.bnTagName.Font = ((System.Drawing.Font)(resources.GetObject("bnTagName.Font")));
            this.bnTagName.Image = ((System.Drawing.Image)(resources.GetObject("bnTagName.Image")));
            this.bnTagName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnTagName.ImageAlign")));
            this.bnTagName.ImageIndex = ((int)(resources.GetObject("bnTagName.ImageIndex")));
            this.bnTagName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnTagName.ImeMode")));
            this.bnTagName.Location = ((System.Drawing.Point)(resources.GetObject("bnTagName.Location")));
            this.bnTagName.Name = "bnTagName";
            this.bnTagName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnTagName.RightToLeft")));
            this.bnTagName.Size = ((System.Drawing.Size)(resources.GetObject("bnTagName.Size")));
            this.bnTagName.TabIndex = ((int)(resources.GetObject("bnTagName.TabIndex")));
            this.bnTagName.Text = resources.GetString("bnTagName.Text");
            this.bnTagName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnTagName.TextAlign")));
            this.bnTagName.Visible = ((bool)(resources.GetObject("bnTagName.Visible")));
            this.bnTagName.Click += new System.EventHandler(this.BtnTagName_Click);
            // 
            // edTagName
            // 
            this.edTagName.AccessibleDescription = resources.GetString("edTagName.AccessibleDescription");
            this.edTagName.AccessibleName = resources.GetString("edTagName.AccessibleName");
            this.edTagName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edTagName.Anchor")));
            this.edTagName.AutoSize = ((bool)(resources.GetObject("edTagName.AutoSize")));
            this.edTagName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edTagName.BackgroundImage")));
            this.edTagName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edTagName.Dock")));
            this.edTagName.Enabled = ((bool)(resources.GetObject("edTagName.Enabled")));
            this.edTagName.Font = ((System.Drawing.Font)(resources.GetObject("edTagName.Font")));
            this.edTagName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edTagName.ImeMode")));
            this.edTagName.Location = ((System.Drawing.Point)(resources.GetObject("edTagName.Location")));
            this.edTagName.MaxLength = ((int)(resources.GetObject("edTagName.MaxLength")));
            this.edTagName.Multiline = ((bool)(resources.GetObject("edTagName.Multiline")));
            this.edTagName.Name = "edTagName";
            this.edTagName.PasswordChar = ((char)(resources.GetObject("edTagName.PasswordChar")));
            this.edTagName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edTagName.RightToLeft")));
            this.edTagName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edTagName.ScrollBars")));
            this.edTagName.Size = ((System.Drawing.Size)(resources.GetObject("edTagName.Size")));
            this.edTagName.TabIndex = ((int)(resources.GetObject("edTagName.TabIndex")));
            this.edTagName.Text = resources.GetString("edTagName.Text");
            this.edTagName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edTagName.TextAlign")));
            this.edTagName.Visible = ((bool)(resources.GetObject("edTagName.Visible")));
            this.edTagName.WordWrap = ((bool)(resources.GetObject("edTagName.WordWrap")));
            // 
            // TagDeviceControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.rdSpecTag);
            this.Controls.Add(this.grpTag);
            this.Controls.Add(this.rdSpecAddress);
            this.Controls.Add(this.grpAddress);
            this.Controls.Add(this.BtnEnt);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TagDeviceControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.TagDeviceControl_Load);
            this.grpAddress.ResumeLayout(false);
            this.AddressPanel.ResumeLayout(false);
            this.grpTag.ResumeLayout(false);
            this.TagPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Puts the caret in the field of whichever mode is checked when the control loads, and
        /// selects its whole text so typing replaces it.
        /// </summary>
        private void TagDeviceControl_Load(object sender, System.EventArgs e)
		{
			if (rdSpecAddress.Checked)
			{
					EditAddress.Select();
					EditAddress.SelectAll();
			}
			else
			{
					edTagName.Select();
					edTagName.SelectAll();
			}
		}

		/// <summary>
		/// The getter passes through to the base class. The setter also rebuilds the control's
		/// device-type content.
		/// </summary>
		public override string Group
		{
			get 
			{
				return base.Group;
			}
			set
			{
				string strGroup = value;
				ushort usModel = 0;
				string strAddress;

				// Only the low byte of the model is passed on; ControlInitialize compares that
				// byte against the NJ series value.
				usModel = (ushort)( Convert.ToUInt16(m_api["dev,model"]) & 0x00FF );
				strAddress = (string)m_api["dev,address"];
				// Runs before base.Group is updated, so inside ControlInitialize the Group
				// property may still hold the previous value; the new group arrives only as
				// strGroup.
				ControlInitialize( strGroup, usModel, strAddress );

				base.Group = value;
			}
		}

		#region イベントハンドラ
        /// <summary>
        /// 0ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn0_Click(object sender, System.EventArgs e)
		{
			AddAddressString("0");
		}

        /// <summary>
        /// 1ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn1_Click(object sender, System.EventArgs e)
		{
			AddAddressString("1");
		}

        /// <summary>
        /// 2ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn2_Click(object sender, System.EventArgs e)
		{
			AddAddressString("2");
		}

        /// <summary>
        /// 3ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn3_Click(object sender, System.EventArgs e)
		{
			AddAddressString("3");
		}

        /// <summary>
        /// 4ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn4_Click(object sender, System.EventArgs e)
		{
			AddAddressString("4");
		}

        /// <summary>
        /// 5ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn5_Click(object sender, System.EventArgs e)
		{
			AddAddressString("5");
		}

        /// <summary>
        /// 6ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn6_Click(object sender, System.EventArgs e)
		{
			AddAddressString("6");
		}

        /// <summary>
        /// 7ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn7_Click(object sender, System.EventArgs e)
		{
			AddAddressString("7");
		}

        /// <summary>
        /// 8ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn8_Click(object sender, System.EventArgs e)
		{
			AddAddressString("8");
		}

        /// <summary>
        /// 9ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn9_Click(object sender, System.EventArgs e)
		{
			AddAddressString("9");
		}

        /// <summary>
        /// DOTボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDot_Click(object sender, System.EventArgs e)
		{
			AddAddressString(".");
		}

        /// <summary>
        /// Aボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnA_Click(object sender, System.EventArgs e)
		{
			AddAddressString("A");
		}

        /// <summary>
        /// Bボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnB_Click(object sender, System.EventArgs e)
		{
			AddAddressString("B");
		}

        /// <summary>
        /// Cボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnC_Click(object sender, System.EventArgs e)
		{
			AddAddressString("C");
		}

        /// <summary>
        /// Dボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnD_Click(object sender, System.EventArgs e)
		{
			AddAddressString("D");
		}

        /// <summary>
        /// Eボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnE_Click(object sender, System.EventArgs e)
		{
			AddAddressString("E");
		}

        /// <summary>
        /// Fボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnF_Click(object sender, System.EventArgs e)
		{
			AddAddressString("F");
		}

        /// <summary>
        /// 削除ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBack_Click(object sender, System.EventArgs e)
		{
			// Backspace handler for the address field; it works from the selection, not from the
			// key that was pressed.
			int intStart = EditAddress.SelectionStart;
			int intLen = EditAddress.SelectionLength;
			string strAddress = EditAddress.Text;

			// With the caret at the start and nothing selected there is nothing to delete, so the
			// caret is reset and focus returned.
			if ( intLen == 0 && intStart == 0 )
			{
				EditAddress.Select(0, 0);
				EditAddress.Focus();
				return;
			}
			// With no selection the character before the caret is deleted. For example, "D123"
			// with the caret at 4 becomes start 3, length 1, leaving "D12" with the caret at 3.
			if ( intLen <= 0 )
			{
				intLen = 1;
				intStart--;
			}
			strAddress = strAddress.Remove(intStart, intLen);
			EditAddress.Text = strAddress;
			EditAddress.Select( intStart, 0 );
			EditAddress.Focus();
		}

        /// <summary>
        /// クリアボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClr_Click(object sender, System.EventArgs e)
		{
			// Clears only the address text; the device type in the combo is left as it was.
			EditAddress.Text = "";
			EditAddress.Focus();
		}

        /// <summary>
        /// 決定ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnt_Click(object sender, System.EventArgs e)
		{
			// The control is closed only when UpdateData(true) returns 0; on failure it stays open
			// with the rejected field focused.
			if ( UpdateData(true) == 0 )
			{
				PerformClosed(this, new EventArgs());
			}
		}

        /// <summary>
        /// デバイスアドレスラジオボタン選択処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioSpecAddress_Click(object sender, System.EventArgs e)
		{
			// Setting Checked in code does not raise Click, so DoDataExchange calls these two
			// handlers directly to keep the panels in step with the radio buttons.
			AddressPanel.Enabled = true;
			TagPanel.Enabled = false;
		}

		/// <summary>
		/// Switches to tag mode by enabling only the tag panel.
		/// </summary>
		private void RadioSpecTag_Click(object sender, System.EventArgs e)
		{
			AddressPanel.Enabled = false;
			TagPanel.Enabled = true;
		}

        /// <summary>
        /// タグネームボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTagName_Click(object sender, EventArgs e)
        {
            // The dialog receives the current group, the tag data by reference and this control.
            // It is disposed whether or not the user confirms.
            TagInput frm = new TagInput( m_api, Group, ref m_TagData, this );

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the tag field is focused and selected.
                edTagName.Focus();
                edTagName.SelectAll();
            }
            frm.Dispose();
        }

		/// <summary>
		/// アドレス入力フィールドの操作処理
		/// </summary>
		/// <param name="strAddr"></param>
		private void AddAddressString(string strAddr)
		{
			// Shared by all keypad buttons. Any selected text is replaced by the key's text and
			// the caret is placed after the insert. For example, "0012" with start 1 and length 2,
			// inserting "5", gives "02", then "052", with the caret at 2.
			int intStart = EditAddress.SelectionStart;
			int intLen = EditAddress.SelectionLength;
			string strAddress = EditAddress.Text;

			if ( intLen > 0)
			{
				strAddress = strAddress.Remove(intStart, intLen);
			}
			strAddress = strAddress.Insert(intStart, strAddr);
			EditAddress.Text = strAddress;
			EditAddress.Select( intStart + strAddr.Length, 0 );
			EditAddress.Focus();
		}
		#endregion

		#region デバイスコードハッシュテーブル
		/// <summary>
		/// コントロールの初期化
		/// </summary>
		public virtual void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			//ドライバごとに初期化処理が記述できるように仮想関数としています。
			if ((usModel & 0xFF) == (int)PLC_SERIES.OMR_ETIP_EN_MODEL_NJ)
			{
				// The NJ series gets no device-type list, so m_Tbl stays empty; DoDataExchange
				// sends that model to DoDataExchangeNJ before checking the table.
				return;
			}

			// The system device group adds nothing either, so m_Tbl stays empty and a non-NJ
			// DoDataExchange returns 0xFFFFFFFF for it.
			if (strGroup == "guidsystemdevice")
			{
			}
			else if (strGroup == "guibitdevice" || strGroup == "guiworddevice")
			{
				//ビットデバイスの場合にドットボタンを表示する。
				if ( strGroup == "guibitdevice" )
				{
					// The dot key, used for the bit part of an address, is shown only for bit
					// devices.
					BtnDot.Visible = true;
				}
				else
				{
					BtnDot.Visible = false;
				}
				//デバイスタイプの初期化
				ComboDeviceType.Items.Add("...");
				// Each combo item is paired with an m_Tbl entry whose key is the numeric device
				// code that the load path reads from bytes 2 and 3 of a device item. The combo
				// order is not the key order.
				m_Tbl[128] = "...";
				ComboDeviceType.Items.Add("W");
				m_Tbl[130] = "W";
				ComboDeviceType.Items.Add("A");
				m_Tbl[133] = "A";
				ComboDeviceType.Items.Add("H");
				m_Tbl[132] = "H";
				ComboDeviceType.Items.Add("T");
				ComboDeviceType.Items.Add("C");
				//ビットデバイスとワードデバイスを比較すると値が違うので
				//ビットデバイスの場合
				if ( strGroup == "guibitdevice" )
				{
					// T and C use different codes in the two groups: 224 and 226 for bits, 96 and
					// 97 for words.
					m_Tbl[224] = "T";
					m_Tbl[226] = "C";
				}
				else // "guiworddevice"
				{
					m_Tbl[96] = "T";
					m_Tbl[97] = "C";
				}
				ComboDeviceType.Items.Add("D");
				// "D" is item 6 in the combo (after "...", W, A, H, T, C), and the load path
				// relies on that index for its word default.
				m_Tbl[0] = "D";
				ComboDeviceType.Items.Add("E0");
				m_Tbl[16] = "E0";
				ComboDeviceType.Items.Add("E1");
				m_Tbl[17] = "E1";
				ComboDeviceType.Items.Add("E2");
				m_Tbl[18] = "E2";
				ComboDeviceType.Items.Add("E3");
				m_Tbl[19] = "E3";
				ComboDeviceType.Items.Add("E4");
				m_Tbl[20] = "E4";
				ComboDeviceType.Items.Add("E5");
				m_Tbl[21] = "E5";
				ComboDeviceType.Items.Add("E6");
				m_Tbl[22] = "E6";
				ComboDeviceType.Items.Add("E7");
				m_Tbl[23] = "E7";
				ComboDeviceType.Items.Add("E8");
				m_Tbl[24] = "E8";
				ComboDeviceType.Items.Add("E9");
				m_Tbl[25] = "E9";
				ComboDeviceType.Items.Add("EA");
				m_Tbl[26] = "EA";
				ComboDeviceType.Items.Add("EB");
				m_Tbl[27] = "EB";
				ComboDeviceType.Items.Add("EC");
				m_Tbl[28] = "EC";
				ComboDeviceType.Items.Add("ED");
				m_Tbl[29] = "ED";
				ComboDeviceType.Items.Add("EE");
				m_Tbl[30] = "EE";
				ComboDeviceType.Items.Add("EF");
				m_Tbl[31] = "EF";
				ComboDeviceType.Items.Add("E10");
				m_Tbl[32] = "E10";
				ComboDeviceType.Items.Add("E11");
				m_Tbl[33] = "E11";
				ComboDeviceType.Items.Add("E12");
				m_Tbl[34] = "E12";
				ComboDeviceType.Items.Add("E13");
				m_Tbl[35] = "E13";
				ComboDeviceType.Items.Add("E14");
				m_Tbl[36] = "E14";
				ComboDeviceType.Items.Add("E15");
				m_Tbl[37] = "E15";
				ComboDeviceType.Items.Add("E16");
				m_Tbl[38] = "E16";
				ComboDeviceType.Items.Add("E17");
				m_Tbl[39] = "E17";
				ComboDeviceType.Items.Add("E18");
				m_Tbl[40] = "E18";
				ComboDeviceType.Items.Add("EM");
				m_Tbl[1] = "EM";
				ComboDeviceType.Items.Add("TK");
				m_Tbl[2] = "TK";
				//ビットデバイスとワードデバイスを比較するとビットデバイスの場合のみ追加
				if ( strGroup == "guibitdevice" )
				{
					// TKB exists only for bit devices, so every item after it sits one index later
					// in the bit list than in the word list.
					ComboDeviceType.Items.Add("TKB");
					m_Tbl[233] = "TKB";
				}
				ComboDeviceType.Items.Add("IR");
				m_Tbl[3] = "IR";
				ComboDeviceType.Items.Add("DR");
				m_Tbl[4] = "DR";
			}
		}
		#endregion

		#region DoDataExchange
        /// <summary>
        /// DoDataExchange
        /// </summary>
        /// <param name="bSave"></param>
        /// <returns></returns>
        public override uint DoDataExchange(bool bSave)
		{
			byte[] abDeviceItem;
			string sAddress = null;
			string sDeviceType = null;
			bool IsBitDevice = false;
			ushort usModel;
			ushort usMakerCode;
			short sEXTIndex = -1;
			EXTFile extFile = null;

			usModel = Convert.ToUInt16(m_api["dev,model"]);
			// The high byte of the model is the maker code used to look up tag data; the low byte
			// selects the series, and NJ takes the dedicated path.
			usMakerCode = (ushort)((usModel & 0xFF00) >> 8);

			if ((usModel & 0xFF) == (int)PLC_SERIES.OMR_ETIP_EN_MODEL_NJ)
			{
				//ＮＪシリーズの場合は専用処理
				return DoDataExchangeNJ(bSave, usModel);
			}

			// An empty table means ControlInitialize added nothing for this group, for example
			// before Group is set or for the system device group.
			if (m_Tbl.Count == 0)
			{
				return 0xFFFFFFFF;
			}
			if (Group == "guibitdevice")
			{
				IsBitDevice = true;
			}

			if ( bSave == true )
			{
				if ( rdSpecAddress.Checked == true )
				{
					//指定アドレス
					// デバイス名称のチェック
					if (ComboDeviceType.SelectedIndex == -1)
					{
						// No device type chosen: focus the combo, beep and fail without touching
						// the stored address.
						ComboDeviceType.Focus();
						ComboDeviceType.SelectAll();
						MessageBeep( 0x00000000 );
						return 0xFFFFFFFF;
					}

					sDeviceType = ComboDeviceType.Text; // 'Ｗ'など

					// An empty result from TagEntry.ImputationAddress counts as an invalid
					// address.
					sAddress = TagEntry.ImputationAddress( IsBitDevice, sDeviceType, EditAddress.Text );
					if ( sAddress.Length == 0 )
					{
						EditAddress.Focus();
						EditAddress.SelectAll();
						MessageBeep( 0x00000000 );
						return 0xFFFFFFFF;
					}

					// The type text is prefixed to the normalized number, for example "W" plus the
					// number, before the full string is converted.
					sAddress = ComboDeviceType.Text + sAddress;
				}
				else
				{
					//タグ
					// タグ名称のチェック
					sAddress = edTagName.Text.Trim();
					if (sAddress.Length == 0)
					{
						edTagName.Focus();
						edTagName.SelectAll();
						MessageBeep ( 0x00000000 );
						return 0xFFFFFFFF;
					}
					// A tag name that converts with model 0, the form the load path uses for plain
					// addresses, is refused here.
					if (m_api.StringToDeviceItem(0, sAddress, out abDeviceItem, IsBitDevice) == 0)
					{
						edTagName.Focus();
						edTagName.SelectAll();
						MessageBeep ( 0x00000000 );
						return 0xFFFFFFFF;
					}
				}

				// Converting with the real model and back to a string stores the normalized form
				// instead of the typed text. If either step fails, nothing is written.
				if (m_api.StringToDeviceItem(usModel, sAddress, out abDeviceItem, IsBitDevice) == 0)
				{
					if (m_api.DeviceItemToString(usModel, abDeviceItem, out sAddress, IsBitDevice) == 0)
					{
						m_api["dev,address"] = sAddress;
						return 0;
					}
				}

				// Focuses and selects the field of the current mode so the user can correct it.
				if (rdSpecAddress.Checked == true)
				{
					EditAddress.Focus();
					EditAddress.SelectAll();
				}
				else
				{
					edTagName.Focus();
					edTagName.SelectAll();
				}
				MessageBeep(0x00000000);
			}
			else
			{
				// Loading starts in address mode; it switches to tag mode only if the stored text
				// converts as a tag.
				rdSpecAddress.Checked = true;
				RadioSpecAddress_Click( null, null );
				//EXT情報の取得
				if (DriverProperty.DrvProperty.m_extFile == null)
				{
					//フレームを開き直した時ごとにファイルを取得しなおすのではなく、複数のウィンドウで共用できるようにしているので、ここの if文はnewされるかdrivePropertyからはnullのときのみと考えて良い
					extFile = new EXTFile(ref m_api);
					// The loaded EXTFile is kept in DriverProperty.DrvProperty, so later loads
					// reuse it and only repeat the tag-data lookup.
					extFile.Load(ref extFile);
					sEXTIndex = extFile.GetTagData(usMakerCode, out m_TagData);
					DriverProperty.DrvProperty.m_extFile = extFile;	//EXDriver開き直した時は、保存されている情報を参照するだけで良いように保存しておく
				}
				else
				{
					//２回目以降はこちらに来るので、下記処理で良い
					extFile = DriverProperty.DrvProperty.m_extFile;
					sEXTIndex = extFile.GetTagData(usMakerCode, out m_TagData);	
				}

				// Tag entry is unavailable when the model is 0 or no tag data exists for the maker
				// code.
				if ( usModel == 0 || sEXTIndex == -1 )
				{
					rdSpecTag.Enabled = false;
				}

				//アドレス部分を確認して、デバイスタイプ等を分離する。
				sAddress = (string)m_api["dev,address"];
				if (m_api.StringToDeviceItem(0, sAddress, out abDeviceItem, IsBitDevice) == 0
					&& m_api.DeviceItemToString(0, abDeviceItem, out sAddress, IsBitDevice) == 0)
				{
					uint uiDevice = 0;

					// The device code is built from bytes 2 and 3, low byte first. For example,
					// 0x82 and 0x00 give 130, which maps to "W".
					uiDevice = abDeviceItem[2];
					uiDevice |= (ushort)(abDeviceItem[3] << 8);
					sDeviceType = (string)m_Tbl[(int)uiDevice];
					if ( sDeviceType != null && sDeviceType != "" )
					{
						//コンボボックスにあったらコンボに基づいてドキュメントを修正する。
						ComboDeviceType.Text = sDeviceType;
						// For "..." the whole converted string goes into the address field. For
						// other types the type prefix is removed, so "W" followed by 00010 leaves
						// 00010.
						if (sDeviceType == "...") 
						{
							EditAddress.Text = sAddress;
						}
						else 
						{
							EditAddress.Text = sAddress.Substring(sDeviceType.Length);
						}
						// Success requires the code to be in m_Tbl. An address that converts with
						// model 0 but has an unlisted code skips the tag branch below and is
						// replaced by the default.
						return 0;
					}
				}
				else if ( sEXTIndex != -1 )
				{
					//コンバートできなければ、タグ（外部変数）か？
					/*外部変数のラジオボタンACTIVEにしておかないと正常動作しない。	*/
					if (m_api.StringToDeviceItem( usModel, sAddress, out abDeviceItem, IsBitDevice) == 0 )
					{
						// A stored tag fills the tag field, and the address fields are set to a
						// default so switching back to address mode shows something valid.
						rdSpecTag.Checked = true;
						RadioSpecTag_Click( null, null );
						edTagName.Text = sAddress;
						// 初期デバイス作成
						if (Group == "guibitdevice")
						{
							// Index 0 is "..." and index 6 is "D", matching the defaults written
							// below.
							ComboDeviceType.SelectedIndex = 0;
							EditAddress.Text = "00000.00";
						}
						else // "guiworddevice"
						{
							ComboDeviceType.SelectedIndex = 6;
							EditAddress.Text = "00000";
						}
						return 0;
					}
				}
				// 初期デバイス作成
				if (Group == "guibitdevice")
				{
					// The stored address is overwritten with a default that the table can map, and
					// the load is run again so the fields are filled from it.
					m_api["dev,address"] = "...0000.00";
				}
				else // "guiworddevice"
				{
					m_api["dev,address"] = "D00000";
				}

				// 再度呼ぶ
				return DoDataExchange( bSave );
			}

			// Reached only when a save fails after the conversion step.
			return 0xFFFFFFFF;
		}
        /// <summary>
        /// ＮＪシリーズのみ 
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="usModel"></param>
        /// <returns></returns>
        private uint DoDataExchangeNJ(bool bSave, ushort usModel)
		{
			byte[] abDeviceItem;
			string sAddress = null;
			bool IsBitDevice = false;
			ushort usMakerCode;
			short sEXTIndex = -1;
			EXTFile extFile = null;

			// Without a group it is unknown whether the address is a bit, word or system device,
			// so the exchange fails.
			if ( Group == null )
			{
				return 0xFFFFFFFF;
			}
			if ( Group == "guibitdevice")
			{
				IsBitDevice = true;
			}

			usMakerCode = (ushort)((usModel & 0xFF00) >> 8);

			if (bSave == true)
			{
				// NJ saves use only the tag field. The trimmed text is converted with the NJ model
				// and stored in its normalized form.
				sAddress = edTagName.Text.Trim();
				if (sAddress.Length == 0)
				{
					edTagName.Focus();
					edTagName.SelectAll();
					MessageBeep( 0x00000000 );
					return 0xFFFFFFFF;
				}
				if (m_api.StringToDeviceItem(usModel, sAddress, out abDeviceItem, IsBitDevice) == 0)
				{
					if (m_api.DeviceItemToString(usModel, abDeviceItem, out sAddress, IsBitDevice) == 0)
					{
						m_api["dev,address"] = sAddress;
						return 0;
					}
				}
				edTagName.Focus();
				edTagName.SelectAll();
				MessageBeep(0x00000000);
			}
			else
			{
				// The NJ series has no plain address form, so only tag entry is enabled.
				rdSpecTag.Checked = true;
				RadioSpecTag_Click( null, null );
				//アドレスタグは存在しないので非アクティブにする
				rdSpecAddress.Enabled = false;
				//EXT情報の取得
				if (DriverProperty.DrvProperty.m_extFile == null)
				{
					extFile = new EXTFile(ref m_api);
					extFile.Load(ref extFile);
					sEXTIndex = extFile.GetTagData(usMakerCode, out m_TagData);
					DriverProperty.DrvProperty.m_extFile = extFile;
				}
				else
				{
					extFile = DriverProperty.DrvProperty.m_extFile;
					sEXTIndex = extFile.GetTagData(usMakerCode, out m_TagData);	
				}

				// With no tag data for the maker code the tag button is disabled and the load
				// fails, leaving the fields empty.
				if (sEXTIndex == -1)
				{
					bnTagName.Enabled = false;
					return 0xFFFFFFFF;
				}

				//アドレス部分を確認して、デバイスタイプ等を分離する。
				sAddress = (string)m_api["dev,address"];
				if (sAddress != null)
				{
					if (m_api.StringToDeviceItem(usModel, sAddress, out abDeviceItem, IsBitDevice) == 0)
					{
						// システムデバイスグループの場合はシステムデバイスであることもチェックする
						if ((Group != "guidsystemdevice") || m_api.IsSystemDeviceItem(abDeviceItem))
						{
							//タグネームに入力アドレスをさせる
							edTagName.Text = sAddress;
							return 0;
						}
					}
				}
				
				// 規定のデバイスを取得してアドレスプロパティに記録
				byte byDeviceType;

				if (Group == "guidsystemdevice")
				{
					// The group selects the kind of default address requested: 0 for system, 1 for
					// bit and 2 for word devices.
					byDeviceType = 0;
				}
				else if (Group == "guibitdevice")
				{
					byDeviceType = 1;
				}
				else // "guiworddevice"
				{
					byDeviceType = 2;
				}

				// If no default address is available, the load fails without changing the stored
				// address.
				if (m_api.GetDefaultAddress(usModel, byDeviceType, out abDeviceItem) != 0)
				{
					return 0xFFFFFFFF;
				}

				m_api.DeviceItemToString(usModel, abDeviceItem, out sAddress, IsBitDevice);

				// アドレスプロパティに記録
				m_api["dev,address"] = sAddress;

				// Re-entering with the stored default reaches the acceptance branch above; on
				// the NJ series this routes back here.
				return DoDataExchange( bSave );
			}
			// Reached only when an NJ save fails to convert the tag text.
			return 0xFFFFFFFF;
		}
		#endregion
    }
}
