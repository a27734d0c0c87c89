/*
 * A tag main-information form that keeps all of the base form's behavior but swaps in the driver's
 * OMR_ETIP_TagMainInfoControl through the NewTagMainInfoControl factory override. The designer
 * code only creates an empty component container, which Dispose releases when disposing
 * explicitly.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Form
{
    /// <summary>
    /// OMR_ETIP_TagMainInfoFormフォームクラス
    /// </summary>
    public class OMR_ETIP_TagMainInfoForm : TagMainInfoForm
    {
        /// <summary>
        /// デザイナ動作用
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Runs the designer setup, which creates the component container that Dispose later
        /// releases.
        /// </summary>
        public OMR_ETIP_TagMainInfoForm()
        {
            InitializeComponent();
        }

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
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The base form gets its main-info control from this factory, so returning the driver type
        /// is what enables the driver-specific behavior.
        /// </summary>
        protected override TagMainInfoControl NewTagMainInfoControl()
        {
            //拡張版
            return new OMR_ETIP_TagMainInfoControl();
        }

    }

}
