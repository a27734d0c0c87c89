// Stand-in for the editor SDK's tag list control (EditDriver.TagData.Control.VirtualMode): tabs for
// the tags (a TreeListView with tag and type columns plus a driver's extra columns), the data types,
// the global scope and, for an import, the analysis log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode
{
	public class TAGLISTVIEW_PAGE_INFO
	{
		public enum KIND { Tag, DataType, Global, Analyze }
	}

	public class TagListViewControl : UserControl
	{
		protected TabControl _TagListViewTab;
		protected TabPage _TagPage;
		protected TabPage _DataTypePage;
		/// <summary>The page of the global scope (KIND.Global).</summary>
		protected TabPage _ScopePage;
		protected TreeListView _TagView;
		protected ColumnHeader _TagCHeaderInTag;
		protected ColumnHeader _DataTypeCHeaderInTag;
		private readonly TabPage _AnalyzePage;
		private readonly ListView _DataTypeView;
		private readonly ListView _ScopeView;
		private readonly TextBox _LogText;

		/// <summary>Raised when the selected tag rows change.</summary>
		public event EventHandler SelectionChanged;

		public TagListViewControl()
		{
			_TagCHeaderInTag = new ColumnHeader { Text = "Tag", Width = 180 };
			_DataTypeCHeaderInTag = new ColumnHeader { Text = "Data type", Width = 160 };
			_TagView = new TreeListView { Dock = DockStyle.Fill, Name = "_TagView" };
			_TagView.Columns.AddRange(new[] { _TagCHeaderInTag, _DataTypeCHeaderInTag });
			_TagView.ColumnClick += _TagView_ColumnClick;
			_TagView.DoubleClick += _TagView_DoubleClick;
			_TagView.SelectedIndexChanged += _TagView_SelectedIndexChanged;
			_TagView.VirtualItemsSelectionRangeChanged += _TagView_VirtualItemsSelectionRangeChanged;
			_DataTypeView = NewListView("Data type", "Definition");
			_ScopeView = NewListView("Scope");
			_LogText = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
			_TagPage = NewPage("Tags", _TagView);
			_DataTypePage = NewPage("Data types", _DataTypeView);
			_ScopePage = NewPage("Global", _ScopeView);
			_AnalyzePage = NewPage("Analysis", _LogText);
			_TagListViewTab = new TabControl { Dock = DockStyle.Fill };
			_TagListViewTab.TabPages.AddRange(new[] { _TagPage, _DataTypePage, _ScopePage });
			Controls.Add(_TagListViewTab);
			Size = new Size(480, 300);
		}

		/// <summary>Whether Initialize adds the page of the analysis log (the import's result list).</summary>
		public bool HasAnalyzePage { get; set; }

		/// <summary>The tag of the one selected root row; null otherwise.</summary>
		public TagInfo SelectedTagInfo
		{
			get
			{
				SelectedTreeListViewItemCollection rows = _TagView.SelectedItems;
				return rows.Count == 1 && rows[0].Parent == null ? (TagInfo)rows[0].Tag : null;
			}
		}

		/// <summary>The name of the selected data type; null when none is.</summary>
		public string SelectedDataTypeName
		{
			get { return _DataTypeView.SelectedItems.Count == 1 ? _DataTypeView.SelectedItems[0].Text : null; }
		}

		private static ListView NewListView(params string[] columns)
		{
			ListView view = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Fill };
			foreach (string column in columns)
			{
				view.Columns.Add(column, 200);
			}
			return view;
		}

		private static TabPage NewPage(string text, System.Windows.Forms.Control content)
		{
			TabPage page = new TabPage(text);
			page.Controls.Add(content);
			return page;
		}

		/// <summary>Extra column texts of a tag row, after its name and type.</summary>
		protected virtual string[] TagInfoToAdditionalViewItem(TagInfo tagInfo, object addressInfo)
		{
			return new string[0];
		}

		public virtual void Initialize(IDriverAPIs DrvAPIs, ushort model)
		{
			Initialize(DrvAPIs, model, null, null);
		}

		/// <summary>isCheckedView: whether the tag usage check is shown (this stand-in keeps no usage, so it
		/// shows none); isSelectFamilyItems[0]: whether selecting a tag selects its members.</summary>
		public virtual void Initialize(IDriverAPIs DrvAPIs, ushort model, bool[] isCheckedView, bool[] isSelectFamilyItems)
		{
			_TagView.IsSelectFamilyItems = isSelectFamilyItems != null && isSelectFamilyItems.Length > 0 && isSelectFamilyItems[0];
			if (HasAnalyzePage)
			{
				_TagListViewTab.TabPages.Add(_AnalyzePage);
			}
		}

		protected TabPage GetTabPage(TAGLISTVIEW_PAGE_INFO.KIND kind)
		{
			TabPage[] pages = { _TagPage, _DataTypePage, _ScopePage, _AnalyzePage };
			TabPage page = pages[(int)kind];
			return _TagListViewTab.TabPages.Contains(page) ? page : null;
		}

		protected void RemovePage(TAGLISTVIEW_PAGE_INFO.KIND kind)
		{
			TabPage page = GetTabPage(kind);
			if (page != null)
			{
				_TagListViewTab.TabPages.Remove(page);
			}
		}

		/// <summary>Shows these tags (structure members as child rows, their types found by findType), data types and scopes.</summary>
		public void SetItems(IList tags, IList dataTypes, IList scopes, Func<string, TagDataType> findType)
		{
			_TagView.Nodes.Clear();
			_TagView.Nodes.AddRange(tags.Cast<TagInfo>().Select(t => TreeListViewItem.FromTag(t, findType, i => TagInfoToAdditionalViewItem(i, null))));
			_TagView.UpdateView();
			_DataTypeView.Items.Clear();
			_DataTypeView.Items.AddRange(dataTypes.Cast<TagDataType>().Select(t => new ListViewItem(new[] { t.Name, Describe(t) })).ToArray());
			_ScopeView.Items.Clear();
			_ScopeView.Items.AddRange(scopes.Cast<object>().Select(s => new ListViewItem(s.ToString())).ToArray());
		}

		private static string Describe(TagDataType type)
		{
			ArrayInfo array = type.SubInfo as ArrayInfo;
			if (array != null)
			{
				return "ARRAY[" + string.Join(",", array.DimensionList.Cast<ArrayInfo.DimensionInfo>().Select(d => d.LowerBound + ".." + d.UpperBound)) + "] OF " + array.BaseTypeName;
			}
			if (type.MemberList != null)
			{
				return "STRUCT " + string.Join(", ", type.MemberList.Cast<TagInfo>().Select(m => m.Name + ":" + m.TypeName));
			}
			return type.Type == (uint)TagDataType.TypeID.String ? "STRING(" + type.DataSize / 8 + ")" : ((TagDataType.TypeID)type.Type).ToString();
		}

		/// <summary>The analysis log, on the Analysis page.</summary>
		public void ShowLog(ImportLog log)
		{
			_LogText.Text = log.ToString();
		}

		/// <summary>Keeps, per level (0: tags, 1: members), the rows a function accepts (null: all).</summary>
		public virtual void SetFilters(params Func<TreeListViewItem, bool>[] levels)
		{
			for (int level = 0; level < levels.Length; level++)
			{
				_TagView.SetFilter(level, levels[level] == null ? null : new TreeListViewItemMatch(levels[level]));
			}
			_TagView.UpdateView();
		}

		protected void _TagView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			_TagView.SortBy(e.Column);
		}

		protected void _TagView_DoubleClick(object sender, EventArgs e)
		{
			_TagView.ToggleFocused();
		}

		/// <summary>e may be null (raised by code).</summary>
		protected void _TagView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}

		protected void _TagView_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			_TagView_SelectedIndexChanged(sender, e);
		}
	}
}
