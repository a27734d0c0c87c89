// Stand-in for the editor SDK's virtual-mode tree list (EditDriver.TagData.Control.VirtualMode): a
// ListView in virtual mode showing a tree of rows flattened into _ViewData, with a filter and a
// comparer per level and structure members loaded when a row is first expanded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode
{
	public interface ITreeListViewItemFilter
	{
		bool IsMatch(TreeListViewItem item);
	}

	public class TreeListViewItemCollection : List<TreeListViewItem>
	{
	}

	/// <summary>The rows selected when it was taken.</summary>
	public class SelectedTreeListViewItemCollection : List<TreeListViewItem>
	{
	}

	/// <summary>A row of a TreeListView: a tag (or member) with its column texts and child rows.</summary>
	public class TreeListViewItem
	{
		private Func<IEnumerable<TreeListViewItem>> _MemberLoader;

		/// <summary>memberLoader (or null): gives the child rows when the row is first expanded.</summary>
		public TreeListViewItem(object tag, string[] texts, Func<IEnumerable<TreeListViewItem>> memberLoader)
		{
			Tag = tag;
			Texts = texts;
			_MemberLoader = memberLoader;
			Nodes = new TreeListViewItemCollection();
		}

		/// <summary>A row for a tag: name, type and the extra texts; a structure's members are its children.</summary>
		public static TreeListViewItem FromTag(TagInfo tag, Func<string, TagDataType> findType, Func<TagInfo, string[]> extraTexts)
		{
			TagDataType type = findType(tag.TypeName);
			System.Collections.IList members = type == null ? null : type.MemberList;
			Func<IEnumerable<TreeListViewItem>> loader = null;
			if (members != null && members.Count > 0)
			{
				loader = () => members.Cast<TagInfo>().Select(m => FromTag(m, findType, extraTexts)).ToList();
			}
			return new TreeListViewItem(tag, new[] { tag.Name, tag.TypeName }.Concat(extraTexts(tag)).ToArray(), loader);
		}

		public object Tag { get; private set; }
		public string[] Texts { get; private set; }
		public TreeListViewItem Parent { get; private set; }
		public TreeListViewItemCollection Nodes { get; private set; }
		public bool IsExpanded { get; private set; }
		/// <summary>The child rows, counting the members not loaded yet.</summary>
		public int NodeCount { get { return CanExpandMember ? _MemberLoader().Count() : Nodes.Count; } }
		public bool CanExpandMember { get { return _MemberLoader != null; } }
		public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }

		/// <summary>The member names from the root down, joined with '.'.</summary>
		public string FullName { get { return Parent == null ? Texts[0] : Parent.FullName + "." + Texts[0]; } }

		public void ExpandMember()
		{
			Func<IEnumerable<TreeListViewItem>> loader = _MemberLoader;
			_MemberLoader = null;
			foreach (TreeListViewItem child in loader())
			{
				child.Parent = this;
				Nodes.Add(child);
			}
		}

		/// <summary>Marks the row expanded (bAll: its children too), loading members first when bLoadMember.
		/// The view changes at the next UpdateView.</summary>
		public void Expand(bool bAll, bool bLoadMember)
		{
			if (bLoadMember && CanExpandMember)
			{
				ExpandMember();
			}
			IsExpanded = true;
			if (bAll)
			{
				Nodes.ForEach(child => child.Expand(true, bLoadMember));
			}
		}

		public void Collapse()
		{
			IsExpanded = false;
		}
	}

	public class TreeListView : ListView
	{
		/// <summary>The focused row, as FocusedItem gives it.</summary>
		public class FocusedTreeListViewItem
		{
			public FocusedTreeListViewItem(TreeListViewItem item)
			{
				Item = item;
			}

			public TreeListViewItem Item { get; private set; }
		}

		private class TextComparer : IComparer<TreeListViewItem>
		{
			private readonly int _Column;

			public TextComparer(int column)
			{
				_Column = column;
			}

			public int Compare(TreeListViewItem x, TreeListViewItem y)
			{
				return string.Compare(x.Texts.ElementAtOrDefault(_Column), y.Texts.ElementAtOrDefault(_Column), StringComparison.OrdinalIgnoreCase);
			}
		}

		private readonly Dictionary<int, ListViewItem> _Cache = new Dictionary<int, ListViewItem>();
		/// <summary>The rows shown, in order: what the virtual list serves.</summary>
		protected List<TreeListViewItem> _ViewData = new List<TreeListViewItem>();
		protected IComparer<TreeListViewItem>[] _Comparers = new IComparer<TreeListViewItem>[2];
		protected ITreeListViewItemFilter[] _Filters = new ITreeListViewItemFilter[2];

		public TreeListView()
		{
			Nodes = new TreeListViewItemCollection();
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			VirtualMode = true;
			RetrieveVirtualItem += OnRetrieveVirtualItem;
		}

		/// <summary>The root rows.</summary>
		public TreeListViewItemCollection Nodes { get; private set; }
		/// <summary>Set while the selection is being changed by code, so no family selection follows.</summary>
		public bool nowChangeSelect { get; set; }
		public bool nowSelectFamily { get; private set; }
		/// <summary>Whether selecting a row also selects its shown descendants.</summary>
		public bool IsSelectFamilyItems { get; set; }

		public new FocusedTreeListViewItem FocusedItem
		{
			get
			{
				ListViewItem focused = base.FocusedItem;
				return focused == null || focused.Index >= _ViewData.Count ? null : new FocusedTreeListViewItem(_ViewData[focused.Index]);
			}
		}

		public new SelectedTreeListViewItemCollection SelectedItems
		{
			get
			{
				SelectedTreeListViewItemCollection items = new SelectedTreeListViewItemCollection();
				items.AddRange(SelectedIndices.Cast<int>().Where(i => i < _ViewData.Count).Select(i => _ViewData[i]));
				return items;
			}
		}

		public void SetFilter(int level, ITreeListViewItemFilter filter)
		{
			_Filters[level] = filter;
		}

		/// <summary>Sorts every level by the texts of a column.</summary>
		public void SortBy(int column)
		{
			for (int i = 0; i < _Comparers.Length; i++)
			{
				_Comparers[i] = new TextComparer(column);
			}
			UpdateView();
		}

		/// <summary>Rebuilds the shown rows from Nodes: filtered and sorted per level, children of expanded rows.</summary>
		public virtual void UpdateView()
		{
			SelectedIndices.Clear();
			_ViewData.Clear();
			ClearCache();
			Collect(Nodes, 0);
			VirtualListSize = _ViewData.Count;
			Refresh();
		}

		private void Collect(List<TreeListViewItem> items, int level)
		{
			List<TreeListViewItem> rows = items.Where(i => level >= _Filters.Length || _Filters[level] == null || _Filters[level].IsMatch(i)).ToList();
			if (level < _Comparers.Length && _Comparers[level] != null)
			{
				rows.Sort(_Comparers[level]);
			}
			foreach (TreeListViewItem row in rows)
			{
				_ViewData.Add(row);
				if (row.IsExpanded)
				{
					if (row.CanExpandMember)
					{
						row.ExpandMember();
					}
					Collect(row.Nodes, level + 1);
				}
			}
		}

		protected void ClearCache()
		{
			_Cache.Clear();
		}

		/// <summary>Selects the shown descendants of every selected row.</summary>
		public void SelectFamilyItems()
		{
			nowSelectFamily = true;
			try
			{
				foreach (TreeListViewItem item in SelectedItems)
				{
					for (int i = _ViewData.IndexOf(item) + 1; i < _ViewData.Count && _ViewData[i].Level > item.Level; i++)
					{
						SelectedIndices.Add(i);
					}
				}
			}
			finally
			{
				nowSelectFamily = false;
			}
		}

		/// <summary>Opens or closes the focused row (one with members or children).</summary>
		public void ToggleFocused()
		{
			FocusedTreeListViewItem focused = FocusedItem;
			if (focused == null || (focused.Item.NodeCount == 0 && !focused.Item.CanExpandMember))
			{
				return;
			}
			if (focused.Item.IsExpanded)
			{
				focused.Item.Collapse();
			}
			else
			{
				focused.Item.Expand(false, true);
			}
			UpdateView();
		}

		/// <summary>Scrolls a shown row into view, and selects and/or focuses it.</summary>
		public void EnsureVisibleItem(TreeListViewItem item, bool bSelect, bool bFocus)
		{
			int index = _ViewData.IndexOf(item);
			if (index < 0)
			{
				return;
			}
			EnsureVisible(index);
			if (bSelect)
			{
				SelectedIndices.Add(index);
			}
			if (bFocus)
			{
				base.FocusedItem = Items[index];
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (IsSelectFamilyItems && !nowChangeSelect && !nowSelectFamily)
			{
				SelectFamilyItems();
			}
			base.OnSelectedIndexChanged(e);
		}

		private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			ListViewItem row;
			if (!_Cache.TryGetValue(e.ItemIndex, out row))
			{
				TreeListViewItem item = _ViewData[e.ItemIndex];
				string[] texts = (string[])item.Texts.Clone();
				string mark = item.NodeCount > 0 || item.CanExpandMember ? (item.IsExpanded ? "- " : "+ ") : "  ";
				texts[0] = new string(' ', 4 * item.Level) + mark + texts[0];
				row = new ListViewItem(texts);
				if (SmallImageList != null && SmallImageList.Images.Count > 0)
				{
					row.ImageIndex = 0;
				}
				_Cache[e.ItemIndex] = row;
			}
			e.Item = row;
		}
	}

	/// <summary>A filter that keeps the rows a function accepts.</summary>
	public class TreeListViewItemMatch : ITreeListViewItemFilter
	{
		private readonly Func<TreeListViewItem, bool> _IsMatch;

		public TreeListViewItemMatch(Func<TreeListViewItem, bool> isMatch)
		{
			_IsMatch = isMatch;
		}

		public bool IsMatch(TreeListViewItem item)
		{
			return _IsMatch(item);
		}
	}
}
