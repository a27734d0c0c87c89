using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control;
using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Form;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls
{
	/// <summary>
	/// OMR-ETIP driver main control
	/// Top-level control controls the editing of the entire screen driven by the driver. In most cases throughout the screen
	/// Designed to be editable. Tag manager can be used as it is by replacing the control.
	/// </summary>
	public class OMR_ETIP_TagMainInfoControl : TagMainInfoControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public OMR_ETIP_TagMainInfoControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Dispose of all resources in use
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		/// <summary>
		/// Initialization of control member
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OMR_ETIP_TagMainInfoControl));
			this._TagDataNamePanel.SuspendLayout();
			this._ButtonSetPanel.SuspendLayout();
			this._MainListGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _FilterUsage
			// 
			resources.ApplyResources(this._FilterUsage, "_FilterUsage");
			// 
			// _FilterDataType
			// 
			resources.ApplyResources(this._FilterDataType, "_FilterDataType");
			// 
			// OMR_ETIP_TagMainInfoControl
			// 
			this.Name = "OMR_ETIP_TagMainInfoControl";
			this._TagDataNamePanel.ResumeLayout(false);
			this._TagDataNamePanel.PerformLayout();
			this._ButtonSetPanel.ResumeLayout(false);
			this._MainListGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Generate import control of the tag
		/// </summary>
		/// <returns>Created tag import control</returns>
		protected override TagImportForm NewTagImportForm()
		{
			// The base creates its import form through this factory. Returning the driver form
			// brings in clipboard paste and CSV analysis.
			return new OMR_ETIP_TagImportForm();
		}

		/// <summary>
		/// Generate tag list control
		/// </summary>
		/// <returns>Created tag list control</returns>
		protected override TagListViewControl NewTagListViewControl()
		{
			// This is the same list view the import control builds. The main list therefore also
			// shows the comment column and the three-level filtering.
			return new OMR_ETIP_TagListViewControl();
		}

		/// <summary>
		/// Generate a driver tag editing form
		/// </summary>
		/// <returns>Driver tag editing form</returns>
		protected override EditTagForm NewEditTagForm()
		{
			// The driver's tag edit form replaces the generic one wherever the base opens a tag
			// editor.
			return new OMR_ETIP_EditTagForm();
		}
		/// <summary>
		/// Generate a driver DataType editing form
		/// </summary>
		/// <returns>Driver data type editing form</returns>
		protected override EditDataTypeForm NewEditDataTypeForm()
		{
			// The driver's data type form brings in the driver's array and string type controls.
			return new OMR_ETIP_EditDataTypeForm();
		}
	}
}
