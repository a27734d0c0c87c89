/*
 * Subclasses the base string data-type editor to give string tags an Omron-specific length range
 * and default. The constructor runs the designer setup, then raises the length control's maximum
 * to 1986. The SetDefaultDataTypeInfo override sets the default length to 256, which is below that
 * maximum.
 */
#region Using directives

using System;
using System.ComponentModel;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Control.DataTypes;
using BradeVel.Drivers.OMR_ETIP;


#endregion


namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls.DataTypes
{
    /// <summary>
    /// The only reason I did onefor Omron is because I wanted to set the length properly
    /// </summary>
    public class OMR_ETIP_StringDataTypeControl : StringDataTypeControl
    {
		private System.ComponentModel.IContainer components;

		#region IDisposable Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base class is disposed after the local container, so the inherited control
			// releases its own resources last.
			base.Dispose(disposing);
		}
		#endregion

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this._Length)).BeginInit();
            this.SuspendLayout();
            // 
            // OMR_ETIP_StringDataTypeControl
            // 
            this.Name = "OMR_ETIP_StringDataTypeControl";
            ((System.ComponentModel.ISupportInitialize)(this._Length)).EndInit();
            this.ResumeLayout(false);

        }

        #region Constructor(s)
        public OMR_ETIP_StringDataTypeControl(EditDataTypeControl parent) : base(parent)
        {
            this.InitializeComponent();
            this._Length.Maximum = 1986;
        }
        #endregion 

		#region Support Methods
		protected override void SetDefaultDataTypeInfo()
		{
			_Length.Value = 256;
		}
		#endregion 
	}
}
