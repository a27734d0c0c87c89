/*
 * Extends the base tag-editing control with a free-text comment field and hides the scope field.
 * The constructor runs the designer layout, hides the scope list and its title, and loads a
 * localized caption for the comment label. The overridden hooks split on whether an existing tag
 * is being edited: with an old tag in edit mode, the data type and comment are taken from that
 * tag; otherwise the data type defaults to WORD and the comment box is left as it is. When the tag
 * is saved, the comment text is copied into the TagInfo and its comment flag is set.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control
{
    #region 拡張version

    /// <summary>
    /// OMRETIP EditTagControl
    /// </summary>
    public class OMR_ETIP_EditTagControl : EditTagControl
    {
        /// <summary>
        /// コメントタイトル文字列変数
        /// </summary>
        private System.Windows.Forms.Label _CommentTitle;

        /// <summary>
        /// コメント文字列変数
        /// </summary>
        private System.Windows.Forms.TextBox _CommentTxt;

        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not during
            // finalization; the base call still runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで
        /// 変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OMR_ETIP_EditTagControl));
            this._CommentTitle = new System.Windows.Forms.Label();
            this._CommentTxt = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _TagNameTitle
            // 
            resources.ApplyResources(this._TagNameTitle, "_TagNameTitle");
            // 
            // _DataTypeTitle
            // 
            resources.ApplyResources(this._DataTypeTitle, "_DataTypeTitle");
            // 
            // _TagNameTxt
            // 
            resources.ApplyResources(this._TagNameTxt, "_TagNameTxt");
            // 
            // _DataTypeList
            // 
            resources.ApplyResources(this._DataTypeList, "_DataTypeList");
            // 
            // _ScopeNameTitle
            // 
            resources.ApplyResources(this._ScopeNameTitle, "_ScopeNameTitle");
            // 
            // _ScopeList
            // 
            resources.ApplyResources(this._ScopeList, "_ScopeList");
            // 
            // _CommentTitle
            // 
            resources.ApplyResources(this._CommentTitle, "_CommentTitle");
            this._CommentTitle.Name = "_CommentTitle";
            // 
            // _CommentTxt
            // 
            resources.ApplyResources(this._CommentTxt, "_CommentTxt");
            this._CommentTxt.Name = "_CommentTxt";
            // 
            // OMR_ETIP_EditTagControl
            // 
            this.Controls.Add(this._CommentTxt);
            this.Controls.Add(this._CommentTitle);
            this.Name = "OMR_ETIP_EditTagControl";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this._TagNameTitle, 0);
            this.Controls.SetChildIndex(this._DataTypeTitle, 0);
            this.Controls.SetChildIndex(this._TagNameTxt, 0);
            this.Controls.SetChildIndex(this._DataTypeList, 0);
            this.Controls.SetChildIndex(this._ScopeNameTitle, 0);
            this.Controls.SetChildIndex(this._ScopeList, 0);
            this.Controls.SetChildIndex(this._CommentTitle, 0);
            this.Controls.SetChildIndex(this._CommentTxt, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OMR_ETIP_EditTagControl()
        {
            // This must come first, because it creates _CommentTitle and _CommentTxt and applies
            // resources to the inherited controls that the lines below use.
            InitializeComponent();

            //スコープ欄を非表示にする
            _ScopeList.Visible = false;
            // Both the list and its caption are hidden, which matches OMR_ETIP_TagFile reporting
            // that it carries no scope information.
            _ScopeNameTitle.Visible = false;

            //コメント情報を得る
            _CommentTitle.Text = TagDef.GetString("ADDRESS_CTRL_COLUMN_COMMENT");

        }

        /// <summary>
        /// Tagに表示される可能性のあるデータタイプのデフォルトを設定する
        /// </summary>
        protected override void SetDefaultDataTypeInfo()
        {

            //編集モードでデータタイプが有効な場合は、データタイプの基本情報を設定する
            if ((_EditMode == true) && (_OldTagInfo != null))
            {
                // The early return keeps the edited tag's own type name instead of overwriting it
                // with the WORD default below.
                _DataTypeList.Text = _OldTagInfo.TypeName;
                return;
            }

            //通常はWordを選択する
            _DataTypeList.Text = TagDataType.GetBaseDataTypeName(TagDataType.TypeID.WORD);
        }

        /// <summary>
        /// TagInfo情報の付随情報を設定する
        /// </summary>
        /// <returns>Return 真：成功 偽：失敗</returns>
        protected override bool SetAdditionalInfo(TagInfo Info)
        {
            // The text is copied exactly as entered, so an empty box stores an empty comment.
            Info.Comment = _CommentTxt.Text;

            // The flag is set on every save, even when the comment is empty.
            Info.SetCommentFlag();            

            // Always reports success, so the comment field never blocks saving a tag.
            return (true);
        }

        /// <summary>
        /// 追加入力欄の更新処理
        /// </summary>
        protected override void UpdateAdditionalInfo()
        {
            //Oldの情報が存在して、更新処理のみ更新を行う
            if ((_OldTagInfo == null) || (_EditMode == false))
            {
                // For a new tag, or when there is no old tag, the comment box keeps whatever it
                // already shows.
                return;
            }
            
            //コメントを更新
            _CommentTxt.Text = _OldTagInfo.Comment;
        }

    }

    #endregion
}
