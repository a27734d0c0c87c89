using System;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;


namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Controls.VirtualMode
{
	/// <summary>
	/// OMR-ETIP driver tag usage edit control
	/// Display address information (for OMR_ETIP driver, MemberVariable information)
	/// The name space information is not displayed because there is no name space display required
	/// </summary>
	public class OMR_ETIP_TagAddressControl : TagAddressControl
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="DriverID">Driver ID</param>
		public OMR_ETIP_TagAddressControl( uint DriverID ) : base ( DriverID )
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
		/// Initialization of member fields
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OMR_ETIP_TagAddressControl));
			this.SuspendLayout();
			// 
			// lblScope
			// 
			this.lblScope.Text = "Namespace";
			// 
			// cmbShowFilter
			// 
			this.cmbShowFilter.ItemHeight = 17;
			this.cmbShowFilter.Size = new System.Drawing.Size(208, 25);
			// 
			// cmbScope
			// 
			this.cmbScope.ItemHeight = 17;
			this.cmbScope.Size = new System.Drawing.Size(208, 25);
			// 
			// imageCalc
			// 
			this.imageCalc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageCalc.ImageStream")));
			this.imageCalc.Images.SetKeyName(0, "");
			// 
			// OMR_ETIP_TagAddressControl
			// 
			this.Name = "OMR_ETIP_TagAddressControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// Whether to display the member column in the tree list view when displaying from another driver
		/// </summary>
		/// <returns>true: the comment column is shown</returns>
		protected override bool GetTreeListViewCommentDisp()
		{
			// Always true, so the comment column is shown in the tree list view.
			return true;
		}

		/// <summary>
		/// Variable (driver data) tree list view initialization
		/// </summary>
		protected override void InitializeTreeListView()
		{
			//Basic initialization
			base.InitializeTreeListView();

			//Expand only when the Name / type / comment is displayed in this way.
			int colwidth = 150;
			// The guard avoids dividing when there are fewer than two columns. In that case the
			// width starts at 150, drops to 90, and is clamped back to 150.
			if( this.TreeListViewObj.Columns.Count > 1 )
			{
				// Integer division. Example: a 900 px view with 3 columns gives 300, minus 60 is
				// 240, so column 2 gets 360 and the others 240.
				colwidth = this.TreeListViewObj.Width / this.TreeListViewObj.Columns.Count;
			}
			colwidth -= 60;
			// Columns are never narrower than 150 px. Column 2 is never narrower than 270 px.
			if( colwidth < 150)
			{
				colwidth = 150;
			}

			//Change display content (customize)
			foreach( ColumnHeader column in this.TreeListViewObj.Columns )
			{
				if( column.Index == 2)
				{
					column.Width = colwidth+120;
				}
				else
				{
					column.Width = colwidth;
				}
			}
			//Refresh the view.Since it became an unnecessary width, it is not displayed at all.
			TreeListViewObj.UpdateView();
		}
	}
}
