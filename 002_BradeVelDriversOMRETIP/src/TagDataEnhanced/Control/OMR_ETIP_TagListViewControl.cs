using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;


namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control
{
	/// <summary>
	/// OMR-ETIP driver tag list view control
	/// </summary>
	public class OMR_ETIP_TagListViewControl : TagListViewControl
	{
		/// <summary>
		/// Extra column showing each tag's comment. Its text comes from
		/// TagInfoToAdditionalViewItem.
		/// </summary>
		private ColumnHeader _CommentCHeaderInTag;
		private Container components = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public OMR_ETIP_TagListViewControl()
		{
			//
			// Required for Windows Form Designer
			//

			//Replace with a view that supports additional columns (for OMR_ETIP)
			ReplaceTagView();

			// Must run after ReplaceTagView, so the designer's column addition lands in the new
			// OMR_ETIP_TreeListView. Column order is then tag, data type, comment.
			InitializeComponent();
			
			//Described after InitializeComponent because wrong header name is set in designer.
			_CommentCHeaderInTag.Text = TagDef.GetString( "ADDRESS_CTRL_COLUMN_COMMENT" );
		}
		/// <summary>
		/// Replace with a variable view that supports additional columns (for OMR_ETIP)
		/// </summary>
		private void ReplaceTagView()
		{
			//Leave an event handler in the Designer just in case. It will not be called because it will end with this function.
			//remove
			this._TagPage.Controls.Remove( this._TagView );
			// The two headers are taken off the old view before being added to the new one, so
			// each header belongs to only one view.
			_TagView.Columns.Remove( _TagCHeaderInTag );
			_TagView.Columns.Remove( _DataTypeCHeaderInTag );

			//Addition
			OMR_ETIP_TreeListView tagView = new OMR_ETIP_TreeListView();

			// 
			// _TagView
			// 
			tagView.AccessibleDescription = this._TagView.AccessibleDescription;
			// Copies the designer layout so the replacement view looks and sits like the one it
			// replaces.
			tagView.AccessibleName = this._TagView.AccessibleName;
			tagView.Alignment = this._TagView.Alignment;
			tagView.Anchor = this._TagView.Anchor;
			tagView.BackgroundImage = this._TagView.BackgroundImage;
			tagView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
					this._TagCHeaderInTag,
					this._DataTypeCHeaderInTag,
					} );
			tagView.Dock = this._TagView.Dock;
			tagView.Enabled = this._TagView.Enabled;
			tagView.Font = this._TagView.Font;
			tagView.FullRowSelect = this._TagView.FullRowSelect;
			tagView.GridLines = this._TagView.GridLines;
			tagView.HideSelection = this._TagView.HideSelection;
			tagView.ImeMode = this._TagView.ImeMode;
			tagView.LabelWrap = this._TagView.LabelWrap;
			tagView.Location = this._TagView.Location;
			tagView.Name = this._TagView.Name;
			tagView.RightToLeft = this._TagView.RightToLeft;
			tagView.Size = this._TagView.Size;
			tagView.TabIndex = this._TagView.TabIndex;
			tagView.Text = this._TagView.Text;
			tagView.View = this._TagView.View;
			tagView.Visible = this._TagView.Visible;
			// The base handlers are wired to the new view. The removed view no longer raises them.
			tagView.ColumnClick += new ColumnClickEventHandler( this._TagView_ColumnClick );
			tagView.DoubleClick += new EventHandler( this._TagView_DoubleClick );
			tagView.SelectedIndexChanged += new EventHandler( this._TagView_SelectedIndexChanged );
			tagView.VirtualItemsSelectionRangeChanged += new ListViewVirtualItemsSelectionRangeChangedEventHandler( this._TagView_VirtualItemsSelectionRangeChanged );

			//set
			_TagView = tagView;
			//add
			this._TagPage.Controls.Add( this._TagView );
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
			//Component resource
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager( typeof(OMR_ETIP_TagListViewControl) );
			this._CommentCHeaderInTag = new System.Windows.Forms.ColumnHeader();
			this._TagListViewTab.SuspendLayout();
			this._TagPage.SuspendLayout();
			this._DataTypePage.SuspendLayout();
			this._ScopePage.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TagListViewTab
			// 
			// 
			// _TagPage
			// 
			this._TagPage.UseVisualStyleBackColor = true;
			// 
			// _DataTypePage
			// 
			this._DataTypePage.UseVisualStyleBackColor = true;
			// 
			// _ScopePage
			// 
			this._ScopePage.UseVisualStyleBackColor = true;
			// 
			// _TagView
			// 
			this._TagView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
					this._CommentCHeaderInTag});
			// 
			// _TagCHeaderInTag
			// 
			resources.ApplyResources(this._TagCHeaderInTag, "_TagCHeaderInTag");
			// 
			// _DataTypeCHeaderInTag
			// 
			resources.ApplyResources(this._DataTypeCHeaderInTag, "_DataTypeCHeaderInTag");
			// 
			// _CommentCHeaderInTag
			// 
			resources.ApplyResources(this._CommentCHeaderInTag, "_CommentCHeaderInTag");
			this.Name = "OMR_ETIP_TagListViewControl";
			this._TagListViewTab.ResumeLayout(false);
			this._TagPage.ResumeLayout(false);
			this._DataTypePage.ResumeLayout(false);
			this._ScopePage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Create data to be displayed in the additional view on the tag tab
		/// </summary>
		/// <param name="tagInfo">Tag information</param>
		/// <param name="addressInfo">Address information (not used for this driver, null)</param>
		/// <returns>String array of data to be displayed in the additional view</returns>
		protected override string[] TagInfoToAdditionalViewItem( TagInfo tagInfo, object addressInfo )
		{
			// One string per added column. Only the comment column is added, so the array length
			// must stay 1. addressInfo is ignored.
			return ( new string[]{ tagInfo.Comment } );//Add comment (may be changed to required information)
		}

		/// <summary>
		/// A name filter (level 1) has the tree load the members of closed rows while it is applied
		/// </summary>
		public override void SetFilters( params Func<TreeListViewItem, bool>[] levels )
		{
			( (OMR_ETIP_TreeListView)_TagView ).bTextSearch = levels.Length > 1 && levels[ 1 ] != null;
			base.SetFilters( levels );
		}

		public override void Initialize( IDriverAPIs DrvAPIs, ushort model )
		{
			base.Initialize( DrvAPIs, model );
		}

		/// <summary>
		/// Show tab?
		/// </summary>
		/// <param name="DrvAPIs">Driver API interface</param>
		/// <param name="model">PLC model (not used)</param>
		/// <param name="isCheckedView">Is the check item (tag usage status) visible?</param>
		/// <param name="isSelectFamilyItems">When selecting an item, should all child tags be selected (true) or not (false)?</param>
		public override void Initialize( IDriverAPIs DrvAPIs, ushort model, bool[] isCheckedView, bool[] isSelectFamilyItems )
		{
			base.Initialize( DrvAPIs, model, isCheckedView, isSelectFamilyItems );
			
			//To simplify the basic part, do not set the scope that should originally be displayed.
			RemovePage( TAGLISTVIEW_PAGE_INFO.KIND.Global );
			// The Global page is removed, so the analysis tab is selected explicitly.
			_TagListViewTab.SelectedTab = GetTabPage( TAGLISTVIEW_PAGE_INFO.KIND.Analyze );
		}
	}


	/// <summary>
	/// OMR_ETIP_Tag hierarchy display processing
	/// FPIOLib_TagList deals with variable tags in a three-level hierarchical structure,
	/// The existing TreeListView supports a 2-tier structure,
	/// Since many codes (especially UpdateTreeListView) need to be changed as they are, the current state is maintained.
	/// </summary>
	public class OMR_ETIP_TreeListView : TreeListView
	{
		//This variable is set to TRUE only when performing text filtering.Prevent unwanted expansion of hierarchical elements
		public bool bTextSearch = false;
		/// <summary>
		/// Refresh the view according to the conditions (do not refresh the current item, do not select)
		/// </summary>
		public override void UpdateView(){ UpdateView( false ); }
		/// <summary>
		/// Refresh the view according to the conditions
		/// </summary>
		/// <param name="bKeepCurrentList">Whether to keep the selected / unselected items of the subsequent list</param>
		public void UpdateView( bool bKeepCurrentList ){ UpdateView( bKeepCurrentList, false ); }
		/// <summary>
		/// Refresh the view according to the conditions
		/// </summary>
		/// <param name="bKeepCurrentList">Whether to keep the selected / unselected items of the subsequent list</param>
		/// <param name="bFirstTime">Whether it is the first time.TRUE=Executing from Initialize().only collapse</param>
		public void UpdateView( bool bKeepCurrentList, bool bFirstTime )
		{
			//Get the last focused tag item and select it
			TreeListViewItem prevFocusedItem = ( this.FocusedItem != null ) ? this.FocusedItem.Item : null;
			// Focus and selection are captured before the list is cleared, so they can be restored
			// by item identity afterwards.
			SelectedTreeListViewItemCollection prevSelectedItems = this.SelectedItems;
			TreeListViewItem[] prevSelectedItemsArray = new TreeListViewItem[ prevSelectedItems.Count ];
			prevSelectedItems.CopyTo( prevSelectedItemsArray, 0 );

			// True rebuilds from a snapshot of the rows shown now, without filters. False rebuilds
			// from Nodes with the filters applied.
			if( bKeepCurrentList )
			{	//It is necessary to prepare a new TreeListViewItemCollection, copy the contents of _ViewData, clear _ViewData, and regenerate it based on it.
				//Otherwise, _ViewData will be lost immediately after starting ClearCache, and an exception will occur in Task.wait.
				TreeListViewItemCollection TmpTreeListViewItemCollection = new TreeListViewItemCollection();
				foreach( TreeListViewItem trItem in _ViewData )
				{
					TmpTreeListViewItemCollection.Add( trItem );
				}

				//clear
				base.SelectedIndices.Clear();
				_ViewData.Clear();
				ClearCache();
				//Do not apply hierarchy filter
				CollectItems( TmpTreeListViewItemCollection, _Comparers, null, 0, _ViewData );
			}
			else
			{	//clear
				base.SelectedIndices.Clear();
				_ViewData.Clear();
				ClearCache();
				//Apply hierarchy filter
				CollectItems( this.Nodes, _Comparers, _Filters, 0, _ViewData );
			}

			//Quell annoying looping
			if( bFirstTime )
			{
				// Only top-level rows that were already expanded stay open. Child rows and
				// previously closed rows are collapsed again.
				foreach( TreeListViewItem trItem in _ViewData )
				{
					bool bfirstisexpanded = trItem.IsExpanded;
					trItem.Expand( false, true );
					if( !bfirstisexpanded || trItem.Parent != null )
					{
						trItem.Collapse();
					}
				}
			}

			//Resize
			base.VirtualListSize = _ViewData.Count;
			// VirtualListSize must match _ViewData before the redraw, or the list asks for rows
			// that do not exist.
			this.Refresh();

			//select
			bool selectionChanged = false;
			// The flag is held while the selection is restored. The finally block resets it even
			// if selection throws.
			bool oldVal = this.nowChangeSelect;
			this.nowChangeSelect = true;
			try
			{
				foreach( TreeListViewItem trItem in prevSelectedItemsArray )
				{
					// Items missing from the rebuilt list, because they were filtered out or
					// collapsed, stay unselected.
					int index = _ViewData.IndexOf( trItem );
					if( index >= 0 && !base.SelectedIndices.Contains( index ) )
					{
						selectionChanged = true;
						base.SelectedIndices.Add( index );
					}
				}

				//Select the partner group when choosing an item
				if( !this.nowSelectFamily && this.IsSelectFamilyItems )
				{
					// Skipped while a family selection is already running, to avoid re-entering
					// it.
					this.SelectFamilyItems();
				}
			}
			finally
			{
				this.nowChangeSelect = oldVal;
			}

			//display
			if( prevFocusedItem != null )
			{//EnsureVisible not necessary as it is called inside.
				this.EnsureVisibleItem( prevFocusedItem, false, true );
			}

			if( selectionChanged )
			{	//When an item is selected, Event I will do HACK because I can not catch it myself
				// Raised once, and only if at least one index was re-added.
				this.OnSelectedIndexChanged( null );
			}
		}

		/// <summary>
		/// Collect VirtualTag to be displayed according to Filter conditions
		/// Recursively called
		/// </summary>
		/// <param name="_List">TreeListViewItemCollection object</param>
		/// <param name="comps">Array of sorting criteria</param>
		/// <param name="filters">Array of data you want to filter</param>
		/// <param name="level">Hierarchy Depth</param>
		/// <param name="res">Collected list</param>
		public virtual void CollectItems( TreeListViewItemCollection _List,
			IComparer<TreeListViewItem>[] comps, ITreeListViewItemFilter[] filters, int level, List<TreeListViewItem> res )
		{
			// An empty collection adds nothing to res.
			if( _List.Count > 0 )
			{
				//Collection, then filter, then sort
				List<TreeListViewItem> trv = new List<TreeListViewItem>();

				//Apply filters
				if( filters != null && filters.Length > 0 )
				{
					// filters[level] applies at each depth. filters[1] is also checked at depth 0
					// for leaves and at depth 1 for items with children. For example, a depth-0
					// leaf must match filters[0] and filters[1], while a depth-0 parent is checked
					// against filters[0] only.
					for( int j = 0; j < _List.Count; j++ )
					{
						bool bMatch = true;
						TreeListViewItem item = (TreeListViewItem)_List[ j ];
						if( item != null )
						{
							//Check filter
							if( level < filters.Length  && filters[ level ] != null
										&& !filters[ level ].IsMatch( item ) )
							{
								bMatch = false;
							}

							//Handle scope name text match
							if( bMatch && level < 2 && filters.Length > 1 && filters[ 1 ] != null )
							{
								if( item.NodeCount == 0 || ( item.NodeCount > 0 && level == 1 ) )
								{
									if( !filters[ 1 ].IsMatch( item ) )
									{
										bMatch = false;
									}
								}
							}

							//filtering
							if( bMatch )
							{
								trv.Add( item );
							}
						}
					}
				}
				else
				{
					// Without filters every entry is kept. Null entries are skipped in the loop
					// below.
					trv.AddRange( _List );
				}

				//sort
				if( comps != null && comps.Length > level && comps[ level ] != null )
				{
					// Each depth has its own comparer. A missing or null comparer leaves that
					// level in collection order.
					trv.Sort( comps[ level ] );
				}

				//Recursive loop
				for( int i = 0; i < trv.Count; i++ )
				{
					TreeListViewItem item = trv[ i ];
					if( item != null )
					{	//Add TreeListViewItem
						res.Add( item );

						//Remember the number at this time for subsequent hierarchical processing
						int SavedResCount = res.Count;

						// The item was just added to res, so RemoveAt below always removes this
						// item. An expanded item with no child rows left, or with no nodes at all,
						// is dropped.
						if( item.IsExpanded )
						{	//Open element

							if( item.CanExpandMember )
							{
								item.ExpandMember();
							}

							if( item.Nodes.Count > 0 )
							{
								CollectItems( item.Nodes, comps, filters, ( level + 1 ), res );
							}

							//If there is a member and no child element, remove the parent element upward
							if( SavedResCount == res.Count )
							{	//item (TreeListViewItem) to add to last time (row with child element)
								//Remove one element
								//(In this case, look at the returned Nodes.Count, not Member Items. Memer Items are not expanded)
								res.RemoveAt( res.Count - 1 );
							}
						}
						else
						{	//close the element
							// For a closed row, children are collected into a throwaway list only
							// to decide whether the row is shown. A row with no nodes is always
							// kept.
							bool bHasChild = true;
							List<TreeListViewItem> tmpList = null;

							//Search through text filter
							if( this.bTextSearch && item.Nodes.Count == 0 && item.CanExpandMember )
							{
								// During text search, members of closed rows are loaded so the
								// filter can see them.
								item.ExpandMember();
							}

							if( item.Nodes.Count > 0 )
							{
								tmpList = new List<TreeListViewItem>();
								CollectItems( item.Nodes, comps, filters, ( level + 1 ), tmpList );
								if( tmpList.Count == 0 )
								{  //There is not even a partner element.Remove parent elements before index level
									bHasChild = false;
								}
							}

							//Discard
							if( !bHasChild )
							{	//item (TreeListViewItem) to add to last time (row with child element)
								//Remove one element
								//(In this case, look at the returned Nodes.Count, not Member Items. Memer Items are not expanded)
								res.RemoveAt( res.Count - 1 );
							}
						}
					}
				}
			}
		}
	}
}
