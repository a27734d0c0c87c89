/*
 * A modal dialog that shows the members of a structure about to be imported and asks for the
 * structure's name. The constructor sets localized captions, stores the table of data-type names
 * being imported and lists each member's name and type name. The OK handler accepts a name only if
 * it is non-empty, passes the IEC identifier check for data-type names with a 255-character limit,
 * and is not already a key in the import table. An accepted name closes the dialog; a rejected
 * name leaves it open, selects the text and shows a red error label. The dialog has no control box
 * and no cancel button, and Enter triggers OK. Callers read the result through the public
 * tbStructureName and cbAutoAssignName fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Text;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// OMR_ETIP_StructureConfirm 構造体メンバー情報確認ダイアログクラス
    /// </summary>
    public class OMR_ETIP_StructureConfirm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btOK;
        /// <summary>
        /// Public, so callers can change the prompt text after the constructor has set it.
        /// </summary>
        public System.Windows.Forms.Label lbStructureConfirm;
        private System.Windows.Forms.Label lbStructureName;
        /// <summary>
        /// Public, so the caller can read the confirmed name after the dialog closes.
        /// </summary>
        public System.Windows.Forms.TextBox tbStructureName;
        private System.Windows.Forms.ListView lvMemberList;
        private System.Windows.Forms.ColumnHeader _cHeaderMember;
        private System.Windows.Forms.ColumnHeader _cHeaderDataType;

        /// <summary>
        /// インポートデータタイプリストテーブル保存変数
        /// </summary>
        private Hashtable m_ImportDataTypeList;

        /// <summary>
        /// Hidden by its resources until a rejected OK press makes it visible.
        /// </summary>
        public System.Windows.Forms.Label lbError;
        /// <summary>
        /// The dialog never reads this checkbox; only the caller looks at its state.
        /// </summary>
        public System.Windows.Forms.CheckBox cbAutoAssignName;

        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Members must hold only TagInfo objects, because the loop casts each element to TagInfo.
        /// </summary>
        public OMR_ETIP_StructureConfirm(ArrayList Members, Hashtable ImportDataTypeList, string strStructureName)
        {
            InitializeComponent();

            // ダイアログタイトル取得
            this.Text = OMR_ETIPDef.GetString("DIALOG_TITLE_STRUCTURE_CONFIRM");

            // 確認メッセージ
            lbStructureConfirm.Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_MSG");

            // 構造体名称
            lbStructureName.Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_NAME");
            
            // リストビューのメンバー名称
            lvMemberList.Columns[0].Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_MEMBER");
            // リストビューのメンバーデータタイプ
            lvMemberList.Columns[1].Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_DATATYPE");

            // チェックボックスの文字列
            cbAutoAssignName.Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_AUTO");
                        
            // The table is kept by reference, so later changes by the caller are seen by the name
            // check.
            m_ImportDataTypeList = ImportDataTypeList;

            // Prefills the editable name; an empty string still forces the user to type one before
            // OK is accepted.
            tbStructureName.Text = strStructureName;

            lvMemberList.Items.Clear();

            // BeginUpdate and EndUpdate stop the list from redrawing once for each added member.
            lvMemberList.BeginUpdate();
            foreach (TagInfo Info in Members)
            {
                // Column 0 shows the member name and the sub-item fills column 1 with its type
                // name.
                ListViewItem Item = new ListViewItem(Info.Name);
                Item.SubItems.Add(Info.TypeName);
                lvMemberList.Items.Add(Item);
            }
            lvMemberList.EndUpdate();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OMR_ETIP_StructureConfirm));
            this.btOK = new System.Windows.Forms.Button();
            this.lbStructureConfirm = new System.Windows.Forms.Label();
            this.lbStructureName = new System.Windows.Forms.Label();
            this.tbStructureName = new System.Windows.Forms.TextBox();
            this.lvMemberList = new System.Windows.Forms.ListView();
            this._cHeaderMember = new System.Windows.Forms.ColumnHeader();
            this._cHeaderDataType = new System.Windows.Forms.ColumnHeader();
            this.lbError = new System.Windows.Forms.Label();
            this.cbAutoAssignName = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // lbStructureConfirm
            // 
            resources.ApplyResources(this.lbStructureConfirm, "lbStructureConfirm");
            this.lbStructureConfirm.Name = "lbStructureConfirm";
            // 
            // lbStructureName
            // 
            resources.ApplyResources(this.lbStructureName, "lbStructureName");
            this.lbStructureName.Name = "lbStructureName";
            // 
            // tbStructureName
            // 
            resources.ApplyResources(this.tbStructureName, "tbStructureName");
            this.tbStructureName.Name = "tbStructureName";
            // 
            // lvMemberList
            // 
            this.lvMemberList.BackColor = System.Drawing.SystemColors.Menu;
            this.lvMemberList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._cHeaderMember,
            this._cHeaderDataType});
            this.lvMemberList.GridLines = true;
            this.lvMemberList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvMemberList, "lvMemberList");
            this.lvMemberList.MultiSelect = false;
            this.lvMemberList.Name = "lvMemberList";
            this.lvMemberList.UseCompatibleStateImageBehavior = false;
            this.lvMemberList.View = System.Windows.Forms.View.Details;
            // 
            // _cHeaderMember
            // 
            resources.ApplyResources(this._cHeaderMember, "_cHeaderMember");
            // 
            // _cHeaderDataType
            // 
            resources.ApplyResources(this._cHeaderDataType, "_cHeaderDataType");
            // 
            // lbError
            // 
            this.lbError.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lbError, "lbError");
            this.lbError.Name = "lbError";
            // 
            // cbAutoAssignName
            // 
            resources.ApplyResources(this.cbAutoAssignName, "cbAutoAssignName");
            this.cbAutoAssignName.Name = "cbAutoAssignName";
            this.cbAutoAssignName.UseVisualStyleBackColor = true;
            // 
            // OMR_ETIP_StructureConfirm
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.cbAutoAssignName);
            this.Controls.Add(this.lbError);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lvMemberList);
            this.Controls.Add(this.tbStructureName);
            this.Controls.Add(this.lbStructureName);
            this.Controls.Add(this.lbStructureConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "OMR_ETIP_StructureConfirm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This is the only way to close the dialog, since the control box is off and no cancel
        /// button is set.
        /// </summary>
        private void btOK_Click(object sender, System.EventArgs e)
        {
            // An empty name skips every check and goes straight to the error path.
            if ((0 < tbStructureName.TextLength))
            {
                // 構造体名称文字数チェック
                if (OMR_ETIPDef.IsValidIECNames(tbStructureName.Text,
                                            255,
                                            OMR_ETIPDef.TagNameTypes.NAME_DATATYPE,
                                            true)
                )
                {
                    //インポートするデータタイプの中に同名がない
                    if ((m_ImportDataTypeList.Contains(tbStructureName.Text) == false))
                    {
                        // Close is called without setting DialogResult; the caller reads the name
                        // from tbStructureName.
                        Close();
                        return;
                    }
                }
            }
            // 名称のテキストボックスを選択状態に、フォーカスを与える
            tbStructureName.SelectAll();
            // Selecting the text and focusing the box lets the user retype the name immediately.
            tbStructureName.Focus();

            // The error label stays visible from the first failure onward; a later successful OK
            // simply closes the dialog.
            lbError.Visible = true;
            lbError.Text = OMR_ETIPDef.GetString("LABEL_STRUCTURE_CONFIRM_ERR");
        }
    }
}
