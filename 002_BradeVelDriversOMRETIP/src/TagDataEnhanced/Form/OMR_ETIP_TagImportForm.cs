/*
 * A tag import form that plugs in the driver's own import control and adds a keyboard shortcut for
 * pasting. The NewTagImportControl factory creates OMR_ETIP_TagImportControl, returns it to the
 * base form and also keeps it in a field. The KeyDown handler uses that stored reference.
 * KeyPreview is turned on in InitializeComponent, so the form sees key presses before the focused
 * child control does. Pressing Ctrl+V passes the current clipboard data object to the control's
 * import method.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Form
{
    /// <summary>
    /// OMR_ETIP_TagImportFormフォームクラス
    /// </summary>
    public class OMR_ETIP_TagImportForm : TagImportForm
    {
        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This is set only inside NewTagImportControl, so the paste handler depends on the base
        /// form having called that factory first.
        /// </summary>
        private OMR_ETIP_TagImportControl m_TagImportControl;

        #region Windows フォーム デザイナで生成されたコード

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OMR_ETIP_TagImportForm));
            this._pnlOKCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OMR_ETIP_TagImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "OMR_ETIP_TagImportForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OMR_ETIP_TagImportForm_KeyDown);
            this._pnlOKCancel.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OMR_ETIP_TagImportForm()
        {
            InitializeComponent();
        }
        #endregion

        protected override TagImportControl NewTagImportControl()
        {
            // The same instance is stored and returned, so the key handler acts on the exact
            // control the base form shows.
            this.m_TagImportControl = new OMR_ETIP_TagImportControl();
            return this.m_TagImportControl;
        }

        /// <summary>
        /// This runs for every key pressed in the form, because KeyPreview routes keys here first.
        /// </summary>
        private void OMR_ETIP_TagImportForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Ctrl+V combination triggers the paste; other modifiers such as Shift or Alt
            // are not checked, so Ctrl+Shift+V also matches.
            if (e.Control == true && e.KeyCode == Keys.V)
            {
                // The raw IDataObject is handed over unchanged; reading formats from it is left to
                // the import control.
                this.m_TagImportControl.ImportTagsFromClipbpard(Clipboard.GetDataObject());
            }
        }
    }

}
