/*
 * Provides the device-address editor for a family of controller models. It fills a device-type
 * combo box and a lookup table from the model number, splits each address between that combo box
 * and an address text box, and opens a detail dialog tied to a per-model SDF file.
 * ControlInitialize must run first, because it records the model, the bit/word group flag and the
 * table that DoDataExchange uses to turn a parsed device type code back into its combo prefix.
 * DoDataExchange parses and reformats addresses through m_api and exchanges them with the
 * container entry "dev,address", falling back to a default address when the stored one does not
 * parse. The Details button handler then uses the device type and bit flag left by that exchange
 * to pick the SDF file, checks that the file exists beside the assembly, and shows the SignalName
 * dialog.
 */
namespace BradeVel.Drivers.TALVANEX_CN
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The combo box and address text box are taken from the base control by name rather than
    /// created here, so InitializeComponent builds only the Details button.
    /// </summary>
    public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
    {
        /// <summary>
        /// Values cast to ushort are compared with the model number, so declaration order matters:
        /// the range ALL0H to FCS23A covers 0 to 6, and strictly between ALL0H and ALLFREE covers 1
        /// to 20.
        /// </summary>
        private enum Controller_Model
        {
            ALL0H,       //0
            FCD13A,      //1
            FCD15A,      //2
            FCR13A,      //3
            FCR15A,      //4
            FCR23A,      //5
            FCS23A,      //6
            JCx13A,      //7
            JCS23A,      //8
            GCS300,      //9
            FCL13A,      //10
            JCSRDM33A,   //11
            ACS13A,      //12
            NCL13A,      //13
            DCL33A,      //14
            FIR201M,     //15
            JIR301M,     //16
            CPT20A,      //17
            JCL33A,      //18
            PCD33A,      //19
            PC900,       //20
            ALLFREE,     //21
        }
        /// <summary>
        /// String resources for the SDF folder name and for the text and title of the missing-file
        /// warning.
        /// </summary>
        private System.Resources.ResourceManager m_resxString;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox ComboDeviceType;
        public System.Windows.Forms.TextBox EditAddress;
        /// <summary>
        /// Model number saved by ControlInitialize; it chooses both the combo entries and, in the
        /// Details handler, the SDF file.
        /// </summary>
        public ushort usModelSeries;
        private System.Windows.Forms.Button bnDetails;
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
            this.bnDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bnDetails
            // 
            this.bnDetails.AccessibleDescription = resources.GetString("bnDetails.AccessibleDescription");
            this.bnDetails.AccessibleName = resources.GetString("bnDetails.AccessibleName");
            this.bnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDetails.Anchor")));
            this.bnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDetails.BackgroundImage")));
            this.bnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDetails.Dock")));
            this.bnDetails.Enabled = ((bool)(resources.GetObject("bnDetails.Enabled")));
            this.bnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDetails.FlatStyle")));
            this.bnDetails.Font = ((System.Drawing.Font)(resources.GetObject("bnDetails.Font")));
            this.bnDetails.Image = ((System.Drawing.Image)(resources.GetObject("bnDetails.Image")));
            this.bnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.ImageAlign")));
            this.bnDetails.ImageIndex = ((int)(resources.GetObject("bnDetails.ImageIndex")));
            this.bnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDetails.ImeMode")));
            this.bnDetails.Location = ((System.Drawing.Point)(resources.GetObject("bnDetails.Location")));
            this.bnDetails.Name = "bnDetails";
            this.bnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDetails.RightToLeft")));
            this.bnDetails.Size = ((System.Drawing.Size)(resources.GetObject("bnDetails.Size")));
            this.bnDetails.TabIndex = ((int)(resources.GetObject("bnDetails.TabIndex")));
            this.bnDetails.Text = resources.GetString("bnDetails.Text");
            this.bnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.TextAlign")));
            this.bnDetails.Visible = ((bool)(resources.GetObject("bnDetails.Visible")));
            this.bnDetails.Click += new System.EventHandler(this.bnDetails_Click);
            // 
            // DeviceControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.bnDetails);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DeviceControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.bnDetails, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 選択された項目が何回ビットデバイス由来のデバイスかを示すフラグ
        /// true:ビットデバイス
        /// false:ワードデバイス
        /// </summary>
        public bool BitFlag;
        /// <summary>
        /// 選択されたデバイスのデバイスタイプの取得
        /// </summary>
        public ushort usDevType;
        /// <summary>
        /// SDFファイルパスを示す文字列
        /// </summary>
        public string strPath;

        public DeviceControl()
        {
            // Both controls come from the base class by name; DoDataExchange reads the user's
            // input from them and writes the split address back to them.
            this.ComboDeviceType = (System.Windows.Forms.ComboBox)this.ControlGet("ComboDeviceType") ;
            this.EditAddress = (System.Windows.Forms.TextBox)this.ControlGet("EditAddress") ;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Starts empty, and DoDataExchange reports failure while it is empty, so
            // ControlInitialize must fill it before any exchange.
            m_Tbl = new System.Collections.Hashtable();
            this.m_resxString = new System.Resources.ResourceManager("BradeVel.Drivers.TALVANEX_CN.String", System.Reflection.Assembly.GetExecutingAssembly());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デバイスダイアログを開く際に実行されるイベント
        /// また、機種毎にデバイスを入力出来るアドレスの範囲を変更し
        /// デバイステーブルを更新する
        /// </summary>
        /// <param name="strGroup">
        /// 機種毎のデバイスグループ名
        /// 〔例〕guiworddevice:ワードデバイスタイプ
        ///       [guibitdevice:ビットデバイスタイプ]
        ///       [guidsystemdevice:システムデバイスタイプ]
        /// </param>
        /// <param name="usModel">機種名</param>
        /// <param name="strAddress">デバイス名(文字列)</param>
        public override void ControlInitialize(string strGroup, ushort usModel, string strAddress)
        {
            // Flags are reset on every call, so a word or system group clears a bit state left
            // over from an earlier call; the Details handler later reads BitFlag and usDevType.
            this.usModelSeries = usModel;
            this.BitFlag = false;
            this.usDevType = 0;
            switch(strGroup)
            {
                case "guidsystemdevice":
                case "guiworddevice":
                    // Word and system groups hide the separator button, while a bit group sets "."
                    // as the separator, which matches the "0000.0" fallback used in the click
                    // handler.
                    ControlShow("BtnSep",false);//区切りを無くす
                    break;
                case "guibitdevice":
                    this.BitFlag = true;
                    this.SetSeparator(".");
                    break;
            }
            /*CN:下以外*/
            if (this.usModelSeries != (ushort)(Controller_Model.CPT20A)) {
                // Key 0 maps to "...", meaning no prefix, and DoDataExchange then shows the whole
                // address in the text box; every model except CPT20A gets this entry, and CPT20A
                // offers only channel prefixes.
                ComboDeviceType.Items.Add("...");     m_Tbl[0] = "...";
            }
            /*CN*/
            if((((ushort)(Controller_Model.ALL0H)<=this.usModelSeries) && ((ushort)(Controller_Model.FCS23A)>=this.usModelSeries)) || (this.usModelSeries == (ushort)(Controller_Model.ALLFREE)))
            {
                // Keys 1 to 7 must equal the device type codes read from bytes 2 and 3 of a parsed
                // item, because DoDataExchange looks up the prefix by that code; models 0 to 6 and
                // ALLFREE get these entries, and the Details handler picks the _S file for the
                // same codes.
                ComboDeviceType.Items.Add("1S");    m_Tbl[1] = "1S";
                ComboDeviceType.Items.Add("2S");    m_Tbl[2] = "2S";
                ComboDeviceType.Items.Add("3S");    m_Tbl[3] = "3S";
                ComboDeviceType.Items.Add("4S");    m_Tbl[4] = "4S";
                ComboDeviceType.Items.Add("5S");    m_Tbl[5] = "5S";
                ComboDeviceType.Items.Add("6S");    m_Tbl[6] = "6S";
                ComboDeviceType.Items.Add("7S");    m_Tbl[7] = "7S";
            }

            /*CN*/
            if(usModelSeries == (ushort)(Controller_Model.CPT20A))
            {
                // CPT20A channels use keys 17 to 36, for example "1CH" at 17 and "20CH" at 36, so
                // codes 8 to 16 have no entry for any model and fail the lookup in DoDataExchange.
                ComboDeviceType.Items.Add("1CH");    m_Tbl[17] = "1CH";
                ComboDeviceType.Items.Add("2CH");    m_Tbl[18] = "2CH";
                ComboDeviceType.Items.Add("3CH");    m_Tbl[19] = "3CH";
                ComboDeviceType.Items.Add("4CH");    m_Tbl[20] = "4CH";
                ComboDeviceType.Items.Add("5CH");    m_Tbl[21] = "5CH";
                ComboDeviceType.Items.Add("6CH");    m_Tbl[22] = "6CH";
                ComboDeviceType.Items.Add("7CH");    m_Tbl[23] = "7CH";
                ComboDeviceType.Items.Add("8CH");    m_Tbl[24] = "8CH";
                ComboDeviceType.Items.Add("9CH");    m_Tbl[25] = "9CH";
                ComboDeviceType.Items.Add("10CH");   m_Tbl[26] = "10CH";
                ComboDeviceType.Items.Add("11CH");   m_Tbl[27] = "11CH";
                ComboDeviceType.Items.Add("12CH");   m_Tbl[28] = "12CH";
                ComboDeviceType.Items.Add("13CH");   m_Tbl[29] = "13CH";
                ComboDeviceType.Items.Add("14CH");   m_Tbl[30] = "14CH";
                ComboDeviceType.Items.Add("15CH");   m_Tbl[31] = "15CH";
                ComboDeviceType.Items.Add("16CH");   m_Tbl[32] = "16CH";
                ComboDeviceType.Items.Add("17CH");   m_Tbl[33] = "17CH";
                ComboDeviceType.Items.Add("18CH");   m_Tbl[34] = "18CH";
                ComboDeviceType.Items.Add("19CH");   m_Tbl[35] = "19CH";
                ComboDeviceType.Items.Add("20CH");   m_Tbl[36] = "20CH";
            }
            // Only models 1 to 20 enable Details; ALL0H (0) and ALLFREE (21) map to no SDF file in
            // the click handler.
            if(((ushort)(Controller_Model.ALL0H)<this.usModelSeries) && ((ushort)(Controller_Model.ALLFREE)>this.usModelSeries))
            {
                bnDetails.Enabled = true;
            }
        }
        /// <summary>
        /// デバイス入力 欄にエラーチェックを行う。
        /// デバイスタイプをコンボボックスに、残りのアドレスをエディットボックスに表示する。
        /// </summary>
        /// <param name="bSave">true:入力値を保存 false:保存値を表示</param>
        /// <returns>成功/失敗</returns>
        public override uint DoDataExchange(bool bSave)
        {
            // Returns UInt32.MaxValue for failure and UInt32.MinValue (0) for success; the table
            // is empty only before ControlInitialize, which adds at least one key for any model.
            if (m_Tbl.Count == 0)
            {
                return UInt32.MaxValue;
            }

            // Parsing uses the model stored in the container under "dev,model", not usModelSeries.
            ushort usModel = Convert.ToUInt16(m_api["dev,model"]);
            string strAddress;
            byte[] data = null;
            ushort usDevType;
            string strDevType;

            if (bSave)    // Save
            {
                // With the "..." prefix the text box holds the full address; otherwise the combo
                // prefix and the text are joined, for example "3S" followed by the rest of the
                // address.
                if (0 == ComboDeviceType.Text.CompareTo("..."))
                {
                    strAddress = EditAddress.Text;
                }
                else
                {
                    strAddress = ComboDeviceType.Text + EditAddress.Text;
                }

                bool isbit = false;
                if (this.Group == "guibitdevice")
                {
                    isbit = true;
                    BitFlag = true;
                }

                // The string is parsed into an item and then formatted back, so the text shown
                // afterwards is the form m_api produces, not what was typed; a nonzero result from
                // either call fails the save and leaves "dev,address" unchanged.
                if (0 == m_api.StringToDeviceItem(usModel, strAddress, out data, isbit))
                {
                    if (0 == m_api.DeviceItemToString(usModel, data, out strAddress, isbit))
                    {
                        // Bytes 2 and 3 of the item form the device type code, low byte first:
                        // data[2]=0x03 and data[3]=0x00 give 3, which m_Tbl maps to "3S".
                        usDevType = 0;
                        usDevType |= data[2];
                        usDevType |= (ushort)(data[3] << 8);
                        this.usDevType = usDevType;

                        // A Hashtable returns null for a missing key, so a code with no prefix for
                        // this model falls through to failure.
                        strDevType = (string)m_Tbl[(int)usDevType];      //デバイスタイプの取得

                        if (null != strDevType && "" != strDevType)
                        {
                            ComboDeviceType.Text = strDevType;                        //デバイスタイプの表示

                            if (0 == strDevType.CompareTo("..."))
                            {
                                EditAddress.Text = strAddress;                            //デバイスアドレスの表示
                            }
                            else
                            {
                                // Removes the prefix by its length, so "12CH" strips four
                                // characters and leaves the rest for the text box; this relies on
                                // the formatted string starting with that prefix.
                                EditAddress.Text = strAddress.Substring(strDevType.Length);
                            }

                            // The container receives only an address that parsed and was
                            // reformatted.
                            m_api["dev,address"] = strAddress;
                            return UInt32.MinValue;
                        }
                    }
                }
            }
            else    // Update
            {
                // Width 1 for bit groups and 2 otherwise is passed to GetDefaultAddress when the
                // stored address does not parse.
                byte bWidth = 0;

                if (this.Group == "guibitdevice")
                {
                    bWidth = 1;
                    BitFlag = true;
                }
                else
                {
                    bWidth = 2;
                    BitFlag = false;
                }

                strAddress = (string)m_api["dev,address"];
                bool isbit = false;
                if (this.Group == "guibitdevice")
                {
                    isbit = true;
                }
                // Performs the same parse, reformat and table lookup as the save path, but the
                // source is the container value and nothing is written back on success.
                if (0 == m_api.StringToDeviceItem(usModel, strAddress, out data, isbit))
                {        //エラーチェックOK
                    m_api.DeviceItemToString(usModel, data, out strAddress, isbit);
                    usDevType = 0;
                    usDevType |= data[2];
                    usDevType |= (ushort)(data[3] << 8);
                    this.usDevType = usDevType;

                    strDevType = (string)m_Tbl[(int)usDevType];      //デバイスタイプの取得

                    if (null != strDevType && "" != strDevType)
                    {
                        ComboDeviceType.Text = strDevType;                        //デバイスタイプの表示

                        if (0 == strDevType.CompareTo("..."))
                        {
                            EditAddress.Text = strAddress;                            //デバイスアドレスの表示
                        }
                        else
                        {
                            EditAddress.Text = strAddress.Substring(strDevType.Length);
                        }

                        return UInt32.MinValue;
                    }
                }
                // For the fallback, a default item of the group's width is formatted, stored in
                // "dev,address" and the update run again, so the second pass displays the default.
                m_api.GetDefaultAddress(usModel, bWidth, out data);            //デフォルトアドレスを取得
                m_api.DeviceItemToString(usModel, data, out strAddress, isbit);//文字列に変換
                m_api["dev,address"] = strAddress;
                return DoDataExchange(bSave);
            }
            // Reached only when a save fails; the update path always returns success or recurses.
            return UInt32.MaxValue;
        }
        #region bnDetails
        /// <summary>
        /// SDFDialogを開く際に実行されるEvent
        /// Model,DeviceTypeの取得
        /// SDFファイルの決定
        /// 存在確認
        /// SignalNameダイアログを開く処理
        /// </summary>
        private void bnDetails_Click(object sender, System.EventArgs e)
        {
            // ユーザーの入力値のチェックをしてContainerに反映させる。
            UpdateData(true);

            // ユーザー入力値が不正な場合はコンテナ値をデフォルト値として取り出して
            // コントロールの表示を強制的にデフォルト値に更新する。（DoDataExchange内で実行）
            if (UpdateData(false) != UInt32.MinValue)
            {
                // This block runs after UpdateData is called for save and then update. If the
                // update does not return 0, the text box is set to a zero address, "0000.0" for
                // bit groups (using the "." separator) or "0000" for words; BitFlag and usDevType
                // now hold the values from the last exchange.
                if (this.BitFlag == true)
                {
                    this.EditAddress.Text = "0000.0";
                }
                else
                {
                    this.EditAddress.Text = "0000";
                }
            }

            string strFileName = "";
            // Models FCD13A to FCS23A have two SDF files: device type codes 1 to 7 (prefixes "1S"
            // to "7S") select the _S file, and any other code, including 0 for "...", selects the
            // plain one. Each other model maps to a single file, while ALL0H and ALLFREE map to
            // none.
            switch (usModelSeries)
            {
                case (ushort)(Controller_Model.FCD13A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCD13A_S.sdf"         :        //SファイルのSDFファイル名
                                    "FCD13A.sdf";                   //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.FCD15A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCD15A_S.sdf"         :        //SファイルのSDFファイル名
                                    "FCD15A.sdf";                   //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.FCR13A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCR13A_S.sdf"         :        //SファイルのSDFファイル名
                                    "FCR13A.sdf";                   //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.FCR15A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCR15A_S.sdf"         :        //SファイルのSDFファイル名
                                    "FCR15A.sdf";                   //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.FCR23A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCR23A_S.sdf"         :            //SファイルのSDFファイル名
                                    "FCR23A.sdf";                       //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.FCS23A):
                    strFileName = usDevType >= 1 && usDevType <= 7 ?
                                    "FCS23A_S.sdf"         :            //SファイルのSDFファイル名
                                    "FCS23A.sdf";                       //ES,SPファイルのSDFファイル名
                    break;
                case (ushort)(Controller_Model.JCx13A):
                    strFileName = "JCx13A.sdf";
                    break;
                case (ushort)(Controller_Model.JCS23A):
                    strFileName = "JCS23A.sdf";
                    break;
                case (ushort)(Controller_Model.GCS300):
                    strFileName = "GCS300.sdf";
                    break;
                case (ushort)(Controller_Model.FCL13A):
                    strFileName = "FCL13A.sdf";
                    break;
                case (ushort)(Controller_Model.JCSRDM33A):
                    strFileName = "JCSRDM33A.sdf";
                    break;
                case (ushort)(Controller_Model.ACS13A):
                    strFileName = "ACS13A.sdf";
                    break;
                case (ushort)(Controller_Model.NCL13A):
                    strFileName = "NCL13A.sdf";
                    break;
                case (ushort)(Controller_Model.DCL33A):
                    strFileName = "DCL33A.sdf";
                    break;
                case (ushort)(Controller_Model.FIR201M):
                    strFileName = "FIR201M.sdf";
                    break;
                case (ushort)(Controller_Model.JIR301M):
                    strFileName = "JIR301M.sdf";
                    break;
                case (ushort)(Controller_Model.CPT20A):
                    strFileName = "CPT20A.sdf";
                    break;
                case (ushort)(Controller_Model.JCL33A):
                    strFileName = "JCL33A.sdf";
                    break;
                case (ushort)(Controller_Model.PCD33A):
                    strFileName = "PCD33A.sdf";
                    break;
                case (ushort)(Controller_Model.PC900):
                    strFileName = "PC900.sdf";
                    break;
                default:
                    strFileName = "";
                    break;
            }

            //SDFファイルPathを安全に取得出来る方式に修正
            Assembly myAssembly = Assembly.GetAssembly(GetType());
            // The path is built from the directory of the assembly that holds this type, a
            // directory separator, the "SDFDir" resource text and the file name.
            strPath = string.Format("{0}{1}",
                                    Path.GetDirectoryName(myAssembly.Location),
                                    Path.DirectorySeparatorChar);
            strPath = strPath + m_resxString.GetString("SDFDir") + strFileName;

            // With an empty file name the path names only the folder, and File.Exists returns
            // false for a directory, so the warning appears and no dialog opens.
            if (!File.Exists(strPath))
            {
                //SDFファイルが見つかりませんでした。
                MessageBox.Show(this, m_resxString.GetString("NotExists"), m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The dialog receives this control, whose public strPath, usDevType, BitFlag and
            // EditAddress hold the current selection; it is shown modally and disposed after it
            // closes.
            SignalName sigdlg = new SignalName(this);
            sigdlg.ShowDialog();
            sigdlg.Dispose();
        }
        #endregion
    }
}
