// Stand-in for the editor SDK's main tag screen (EditDriver.TagData.Control and .Form): the tag list
// with a data-type and a name filter, and the buttons that open the driver's import, tag and data-type
// forms on the tag file; the form that hosts it.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class TagMainInfoControl : UserControl
	{
		protected Panel _TagDataNamePanel;
		protected Panel _ButtonSetPanel;
		protected GroupBox _MainListGroup;
		/// <summary>Shows only the tags (and members) whose name holds this text.</summary>
		protected TextBox _FilterUsage;
		/// <summary>Shows only the tags of this data type ("" for all).</summary>
		protected ComboBox _FilterDataType;
		private readonly Button _EditTag;
		private TagListViewControl _MainList;
		private IDriverProperty _DrvProp;
		private IDriverAPIs _DrvAPIs;
		private TagFile _File;
		private uint _PlcCode;

		public TagMainInfoControl()
		{
			_FilterDataType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 6), Width = 160 };
			_FilterDataType.SelectedIndexChanged += (sender, e) => ApplyFilters();
			_FilterUsage = new TextBox { Location = new Point(320, 6), Width = 160 };
			_FilterUsage.TextChanged += (sender, e) => ApplyFilters();
			_TagDataNamePanel = new Panel { Dock = DockStyle.Top, Height = 34 };
			_TagDataNamePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				new Label { Text = "Data type", Location = new Point(8, 9), AutoSize = true }, _FilterDataType,
				new Label { Text = "Name", Location = new Point(260, 9), AutoSize = true }, _FilterUsage });
			_EditTag = NewButton("_EditTag", "Edit tag", () => EditTag(_MainList.SelectedTagInfo));
			_EditTag.Enabled = false;
			_ButtonSetPanel = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 130, FlowDirection = FlowDirection.TopDown };
			_ButtonSetPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				NewButton("_Import", "Import...", Import), NewButton("_AddTag", "Add tag", () => EditTag(null)), _EditTag,
				NewButton("_AddDataType", "Add data type", () => EditDataType(null)),
				NewButton("_EditDataType", "Edit data type", () =>
				{
					TagDataType type = _File.GetDataType(_MainList.SelectedDataTypeName);
					if (type != null) EditDataType(type);
				}) });
			_MainListGroup = new GroupBox { Dock = DockStyle.Fill, Text = "Tags" };
			Controls.AddRange(new System.Windows.Forms.Control[] { _MainListGroup, _ButtonSetPanel, _TagDataNamePanel });
			Size = new Size(640, 420);
		}

		private static Button NewButton(string name, string text, Action click)
		{
			Button button = new Button { Name = name, Text = text, Width = 120 };
			button.Click += (sender, e) => click();
			return button;
		}

		public void Initialize(IDriverProperty dp, IDriverAPIs apis, TagFile file, uint plcCode)
		{
			_DrvProp = dp;
			_DrvAPIs = apis;
			_File = file;
			_PlcCode = plcCode;
			_MainList = NewTagListViewControl();
			_MainList.Dock = DockStyle.Fill;
			_MainListGroup.Controls.Add(_MainList);
			_MainList.Initialize(apis, (ushort)plcCode, null, null);
			_MainList.SelectionChanged += (sender, e) => _EditTag.Enabled = _MainList.SelectedTagInfo != null;
			RefreshList();
		}

		protected virtual TagImportForm NewTagImportForm()
		{
			return new TagImportForm();
		}

		protected virtual TagListViewControl NewTagListViewControl()
		{
			return new TagListViewControl();
		}

		protected virtual EditTagForm NewEditTagForm()
		{
			return new EditTagForm();
		}

		protected virtual EditDataTypeForm NewEditDataTypeForm()
		{
			return new EditDataTypeForm();
		}

		private void RefreshList()
		{
			_MainList.SetItems(_File.Tags, _File.DataTypes, new ArrayList(), _File.GetDataType);
			_FilterDataType.Items.Clear();
			_FilterDataType.Items.Add("");
			_FilterDataType.Items.AddRange(_File.DataTypeNames);
			_FilterDataType.SelectedIndex = 0;
			_EditTag.Enabled = false;
		}

		private void ApplyFilters()
		{
			string type = (string)_FilterDataType.SelectedItem;
			string text = _FilterUsage.Text;
			_MainList.SetFilters(string.IsNullOrEmpty(type) ? null : (Func<TreeListViewItem, bool>)(row => row.Texts[1] == type),
				text == "" ? null : (Func<TreeListViewItem, bool>)(row => row.Texts[0].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
		}

		private void Import()
		{
			using (TagImportForm form = NewTagImportForm())
			{
				form.Initialize(_DrvProp, _DrvAPIs, _File, _PlcCode);
				if (form.ShowDialog(this) == DialogResult.OK) RefreshList();
			}
		}

		private void EditTag(TagInfo old)
		{
			using (EditTagForm form = NewEditTagForm())
			{
				form.Initialize(_File, old);
				if (form.ShowDialog(this) == DialogResult.OK) RefreshList();
			}
		}

		private void EditDataType(TagDataType old)
		{
			using (EditDataTypeForm form = NewEditDataTypeForm())
			{
				form.Initialize(_File, old);
				if (form.ShowDialog(this) == DialogResult.OK) RefreshList();
			}
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData.Form
{
	using BradeVel.BaseClasses.EditDriver.TagData.Control;

	public class TagMainInfoForm : System.Windows.Forms.Form
	{
		public TagMainInfoForm()
		{
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(new Button { Text = "Close", DialogResult = DialogResult.OK });
			Controls.Add(buttons);
			Text = "Tags";
			ClientSize = new Size(680, 460);
			StartPosition = FormStartPosition.CenterScreen;
		}

		protected virtual TagMainInfoControl NewTagMainInfoControl()
		{
			return new TagMainInfoControl();
		}

		/// <summary>Shows the tag file of the driver (dp) with its APIs and PLC code.</summary>
		public void Initialize(IDriverProperty dp, IDriverAPIs apis, TagFile file, uint plcCode)
		{
			TagMainInfoControl control = NewTagMainInfoControl();
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
			control.BringToFront();
			control.Initialize(dp, apis, file, plcCode);
		}
	}
}
