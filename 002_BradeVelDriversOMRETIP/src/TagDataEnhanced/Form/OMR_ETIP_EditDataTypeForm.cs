/*
 * A data-type editing form that differs from its base only in which editing control it creates.
 * The base form obtains that control through the NewEditDataTypeControl factory, and this override
 * returns the driver's own OMR_ETIP_EditDataTypeControl. The designer code here only creates an
 * empty component container, which Dispose releases.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls;


namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Form
{
    public class OMR_ETIP_EditDataTypeForm : EditDataTypeForm
    {
        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OMR_ETIP_EditDataTypeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This factory override is the only way the driver-specific data-type control gets into
        /// the base form's layout.
        /// </summary>
        protected override EditDataTypeControl NewEditDataTypeControl()
        {
            return new OMR_ETIP_EditDataTypeControl();
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container created in InitializeComponent is released only on an explicit
            // Dispose.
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
        #endregion
    }
}
