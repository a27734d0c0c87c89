using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Control.DataTypes;
using BradeVel.BaseClasses.EditDriver.TagData;

using BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls.DataTypes;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls
{
	/// <summary>
	/// OMR-ETIP Driver data type editing control
	/// </summary>
	public class OMR_ETIP_EditDataTypeControl : EditDataTypeControl
	{
		private IContainer components = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public OMR_ETIP_EditDataTypeControl()
		{
			//
			// Required for Windows Form Designer
			//
			InitializeComponent();
		}

		/// <summary>
		/// Create an output control for array type data and return it
		/// Normally, you do not need to implement it because it will be called through Initialize, so you do not need to implement it.
		/// </summary>
		/// <returns>DataType control object exclusively for array type data</returns>
		protected override ArrayDataTypeControl CreateArrayDataTypeControl()
		{
			// Array types are edited with the driver's own control. This control is passed as its
			// owner.
			return ( new OMR_ETIP_ArrayDataTypeControl( this ) );
		}

		/// <summary>
		/// Create an output control for character string type data and return it
		/// Normally, you do not need to implement it because it will be called through Initialize, so you do not need to implement it.
		/// </summary>
		/// <returns>DataType control object exclusively for character string type data</returns>
		protected override StringDataTypeControl CreateStringDataTypeControl()
		{
			// String types are edited with the driver's own control. This control is passed as its
			// owner.
			return ( new OMR_ETIP_StringDataTypeControl( this ) );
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
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// _DataTypeSelectList
			// 
			this._DataTypeSelectList.ItemHeight = 17;
			this._DataTypeSelectList.Size = new System.Drawing.Size( 190, 25 );
			// 
			// OMR_ETIP_EditDataTypeControl
			// 
			this.Name = "OMR_ETIP_EditDataTypeControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
