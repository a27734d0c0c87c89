/*
 * A tag editing form that reuses the base form in full. The only change is the NewEditTagControl
 * factory, which hands back OMR_ETIP_EditTagControl, so the dialog gains a comment field and loses
 * the scope field. The designer part only creates an empty component container, which Dispose
 * frees when disposing explicitly.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Form
{
    /// <summary>
    /// OMR_ETIP_EditTagFormフォームクラス
    /// </summary>
    public class OMR_ETIP_EditTagForm : EditTagForm
    {
        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Skipped during finalization, and skipped when the container is null; the base
            // disposal always runs after it.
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
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OMR_ETIP_EditTagForm()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// Whatever the base form builds from this return value is the extended control with the
        /// comment box.
        /// </summary>
        protected override EditTagControl NewEditTagControl()
        {
            //拡張版のEditTagを使う
            return new OMR_ETIP_EditTagControl();
        }
    }

}
