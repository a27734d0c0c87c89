// Stand-in for the editor SDK's tag and data-type editors (EditDriver.TagData.Control, .Control.DataTypes,
// .Control.DataGridViewElements and .Form): the tag edit control and form (name, type, the driver's
// additional fields), the data-type edit control and form (name and kind, with the array, string or
// structure member part), the array and string parts and the bounded number column of the array grid.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control.DataGridViewElements;
using BradeVel.BaseClasses.EditDriver.TagData.Control.DataTypes;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control.DataGridViewElements
{
	/// <summary>A grid column of numbers kept within Minimum..Maximum (a value typed outside is brought
	/// to the nearer limit, as a NumericUpDown does).</summary>
	public class DGVNumericUpDownColumn : DataGridViewColumn
	{
		public DGVNumericUpDownColumn() : base(new DGVNumericUpDownCell())
		{
			Maximum = 100;
		}

		public decimal Minimum { get; set; }
		public decimal Maximum { get; set; }
	}

	public class DGVNumericUpDownCell : DataGridViewTextBoxCell
	{
		public override Type ValueType
		{
			get { return typeof(decimal); }
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			decimal value = Convert.ToDecimal(formattedValue);
			DGVNumericUpDownColumn column = (DGVNumericUpDownColumn)OwningColumn;
			return Math.Min(column.Maximum, Math.Max(column.Minimum, value));
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData.Control.DataTypes
{
	/// <summary>The array part of the data-type editor: element type and one grid row (lower, upper bound) per dimension.</summary>
	public class ArrayDataTypeControl : UserControl
	{
		private readonly EditDataTypeControl _Parent;
		private readonly ComboBox _BaseTypeList;
		private readonly NumericUpDown _DimensionCount;
		private readonly DataGridView _Grid;

		public ArrayDataTypeControl(EditDataTypeControl parent)
		{
			_Parent = parent;
			_BaseTypeList = new ComboBox { Location = new Point(100, 0), Width = 190 };
			_DimensionCount = new NumericUpDown { Location = new Point(100, 28), Width = 60, Minimum = 1, Maximum = 1 };
			_DimensionCount.ValueChanged += (sender, e) => _Grid.RowCount = (int)_DimensionCount.Value;
			_Grid = new DataGridView { Name = "dgvArrayScale", Location = new Point(0, 56), Size = new Size(290, 100), AllowUserToAddRows = false,
				AllowUserToDeleteRows = false, RowHeadersVisible = false };
			_Grid.Columns.Add(new DGVNumericUpDownColumn { HeaderText = "Lower bound", Width = 140 });
			_Grid.Columns.Add(new DGVNumericUpDownColumn { HeaderText = "Upper bound", Width = 140 });
			_Grid.RowCount = 1;
			Controls.AddRange(new System.Windows.Forms.Control[] {
				new Label { Text = "Element type", Location = new Point(0, 3), AutoSize = true }, _BaseTypeList,
				new Label { Text = "Dimensions", Location = new Point(0, 31), AutoSize = true }, _DimensionCount, _Grid });
			Size = new Size(300, 160);
		}

		/// <summary>The most dimensions an array may have.</summary>
		public int MaxDimension
		{
			get { return (int)_DimensionCount.Maximum; }
			set { _DimensionCount.Maximum = value; }
		}

		internal void Fill(TagDataType old)
		{
			ArrayInfo info = old == null ? null : old.SubInfo as ArrayInfo;
			_BaseTypeList.Items.Clear();
			_BaseTypeList.Items.AddRange(_Parent.File.DataTypeNames);
			_BaseTypeList.Text = info != null ? info.BaseTypeName : (string)_BaseTypeList.Items[0];
			_DimensionCount.Value = info == null ? 1 : Math.Max(1, Math.Min(info.DimensionList.Count, MaxDimension));
			for (int i = 0; i < _Grid.RowCount; i++)
			{
				ArrayInfo.DimensionInfo dim = info == null ? new ArrayInfo.DimensionInfo() : (ArrayInfo.DimensionInfo)info.DimensionList[i];
				_Grid.Rows[i].Cells[0].Value = (decimal)dim.LowerBound;
				_Grid.Rows[i].Cells[1].Value = (decimal)dim.UpperBound;
			}
		}

		internal void Apply(ArrayInfo info)
		{
			info.BaseTypeName = _BaseTypeList.Text;
			info.BaseType = _Parent.File.GetDataTypeNo(info.BaseTypeName);
			foreach (DataGridViewRow row in _Grid.Rows)
			{
				info.DimensionList.Add(new ArrayInfo.DimensionInfo { LowerBound = Convert.ToInt32(row.Cells[0].Value), UpperBound = Convert.ToInt32(row.Cells[1].Value) });
			}
		}
	}

	/// <summary>The string part of the data-type editor: the length in characters.</summary>
	public class StringDataTypeControl : UserControl
	{
		protected NumericUpDown _Length;

		public StringDataTypeControl(EditDataTypeControl parent)
		{
			_Length = new NumericUpDown { Location = new Point(100, 0), Width = 100, Minimum = 1, Maximum = parent.File.MaxStringLength };
			Controls.AddRange(new System.Windows.Forms.Control[] { new Label { Text = "Length", Location = new Point(0, 3), AutoSize = true }, _Length });
			Size = new Size(300, 30);
		}

		internal uint Length { get { return (uint)_Length.Value; } }

		/// <summary>The length of a new string type.</summary>
		protected virtual void SetDefaultDataTypeInfo()
		{
			_Length.Value = Math.Min(80, _Length.Maximum);
		}

		internal void Fill(TagDataType old)
		{
			if (old == null)
			{
				SetDefaultDataTypeInfo();
				return;
			}
			_Length.Value = Math.Max(_Length.Minimum, Math.Min(_Length.Maximum, old.DataSize / 8));
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class EditTagControl : UserControl
	{
		protected Label _TagNameTitle;
		protected Label _DataTypeTitle;
		protected TextBox _TagNameTxt;
		protected ComboBox _DataTypeList;
		protected Label _ScopeNameTitle;
		protected ComboBox _ScopeList;
		protected bool _EditMode;
		protected TagInfo _OldTagInfo;
		private TagFile _File;

		public EditTagControl()
		{
			_TagNameTitle = new Label { Text = "Tag name", Location = new Point(8, 11), AutoSize = true };
			_TagNameTxt = new TextBox { Location = new Point(110, 8), Width = 230 };
			_DataTypeTitle = new Label { Text = "Data type", Location = new Point(8, 39), AutoSize = true };
			_DataTypeList = new ComboBox { Location = new Point(110, 36), Width = 230 };
			_ScopeNameTitle = new Label { Text = "Scope", Location = new Point(8, 67), AutoSize = true };
			_ScopeList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 64), Width = 230 };
			Controls.AddRange(new System.Windows.Forms.Control[] { _TagNameTitle, _TagNameTxt, _DataTypeTitle, _DataTypeList, _ScopeNameTitle, _ScopeList });
			Size = new Size(350, 120);
		}

		/// <summary>Fills the control for a new tag (old null) or for editing one; scopes show only for a file that has them.</summary>
		public void Initialize(TagFile file, TagInfo old)
		{
			_File = file;
			_OldTagInfo = old;
			_EditMode = old != null;
			_DataTypeList.Items.AddRange(file.DataTypeNames);
			_ScopeNameTitle.Visible = _ScopeList.Visible = file.IsSuportScopeInfo;
			_TagNameTxt.Text = old == null ? "" : old.Name;
			SetDefaultDataTypeInfo();
			UpdateAdditionalInfo();
		}

		protected virtual void SetDefaultDataTypeInfo()
		{
			_DataTypeList.Text = _OldTagInfo != null ? _OldTagInfo.TypeName : (string)_DataTypeList.Items[0];
		}

		/// <summary>Sets the driver's own fields of the tag being saved; false refuses it.</summary>
		protected virtual bool SetAdditionalInfo(TagInfo Info)
		{
			return true;
		}

		/// <summary>Shows the driver's own fields of the tag being edited.</summary>
		protected virtual void UpdateAdditionalInfo()
		{
		}

		/// <summary>The tag as entered, or the TagDef.TagErrorId of what is wrong: a name that is not an
		/// identifier (Unicode letters only in a Unicode file) or is taken, or an unknown type.</summary>
		public uint GetTagInfo(out TagInfo info)
		{
			info = null;
			string name = _TagNameTxt.Text;
			string identifier = _File.IsUseUnicodeString ? @"^[\p{L}_][\p{L}\p{Nd}_]*$" : "^[A-Za-z_][A-Za-z0-9_]*$";
			if (name.Length > TagDef.MAX_NAME_LENGTH || !Regex.IsMatch(name, identifier))
			{
				return (uint)TagDef.TagErrorId.INVALID_NAME;
			}
			TagInfo other = _File.GetTag(name);
			if (other != null && other != _OldTagInfo)
			{
				return (uint)TagDef.TagErrorId.OVERLAPPING_NAME;
			}
			uint type = _File.GetDataTypeNo(_DataTypeList.Text);
			if (type == (uint)TagDataType.TypeID.Unknown)
			{
				return (uint)TagDef.TagErrorId.UNKNOWN_DATATYPE;
			}
			info = _File.NewTagInfoHelper();
			info.Name = name;
			info.TypeName = _DataTypeList.Text;
			info.Type = type;
			return SetAdditionalInfo(info) ? (uint)TagDef.TagErrorId.TAG_NO_ERROR : (uint)TagDef.TagErrorId.INVALID_ADDITIONAL_INFO;
		}
	}

	public class EditDataTypeControl : UserControl
	{
		/// <summary>The kind of the type: the user-defined kinds the driver supports.</summary>
		protected ComboBox _DataTypeSelectList;
		private readonly TextBox _NameTxt;
		private readonly Panel _DetailPanel;
		private ArrayDataTypeControl _Array;
		private StringDataTypeControl _String;
		private DataGridView _Members;
		private TagDataType _Old;

		public EditDataTypeControl()
		{
			_NameTxt = new TextBox { Location = new Point(110, 8), Width = 190 };
			_DataTypeSelectList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 36), Size = new Size(190, 25) };
			_DataTypeSelectList.SelectedIndexChanged += (sender, e) => ShowDetail();
			_DetailPanel = new Panel { Location = new Point(8, 68), Size = new Size(400, 170) };
			Controls.AddRange(new System.Windows.Forms.Control[] {
				new Label { Text = "Name", Location = new Point(8, 11), AutoSize = true }, _NameTxt,
				new Label { Text = "Kind", Location = new Point(8, 39), AutoSize = true }, _DataTypeSelectList, _DetailPanel });
			Size = new Size(420, 245);
		}

		/// <summary>The tag file whose types are edited.</summary>
		public TagFile File { get; private set; }

		/// <summary>Fills the control for a new type (old null) or for editing one.</summary>
		public void Initialize(TagFile file, TagDataType old)
		{
			File = file;
			_Old = old;
			_DataTypeSelectList.Items.AddRange(file.UserDefinedBaseNames);
			_NameTxt.Text = old == null ? "" : old.Name;
			_DataTypeSelectList.SelectedItem = old == null ? _DataTypeSelectList.Items[0] : KindOf(old);
		}

		private static string KindOf(TagDataType type)
		{
			switch ((TagDataType.TypeID)type.Type)
			{
				case TagDataType.TypeID.Array1: return "ARRAY";
				case TagDataType.TypeID.ExtendedStructure: return "STRUCT";
				case TagDataType.TypeID.String: return "STRING";
			}
			return null;
		}

		protected virtual ArrayDataTypeControl CreateArrayDataTypeControl()
		{
			return new ArrayDataTypeControl(this);
		}

		protected virtual StringDataTypeControl CreateStringDataTypeControl()
		{
			return new StringDataTypeControl(this);
		}

		private void ShowDetail()
		{
			string kind = (string)_DataTypeSelectList.SelectedItem;
			TagDataType old = _Old != null && KindOf(_Old) == kind ? _Old : null;
			_DetailPanel.Controls.Clear();
			switch (kind)
			{
				case "ARRAY":
					_Array = _Array ?? CreateArrayDataTypeControl();
					_Array.Fill(old);
					_DetailPanel.Controls.Add(_Array);
					break;
				case "STRING":
					_String = _String ?? CreateStringDataTypeControl();
					_String.Fill(old);
					_DetailPanel.Controls.Add(_String);
					break;
				case "STRUCT":
					_Members = _Members ?? new DataGridView { Dock = DockStyle.Fill, ColumnCount = 2 };
					_Members.Columns[0].HeaderText = "Member";
					_Members.Columns[1].HeaderText = "Data type";
					_Members.Rows.Clear();
					foreach (TagInfo member in old == null ? new TagInfo[0] : old.MemberList.Cast<TagInfo>())
					{
						_Members.Rows.Add(member.Name, member.TypeName);
					}
					_DetailPanel.Controls.Add(_Members);
					break;
			}
		}

		/// <summary>The type as entered, or the TagDef.TagErrorId of what is wrong (error_member: the member
		/// at fault): a name taken by another type, an unknown member type, or the type's own check.</summary>
		public uint GetDataType(out TagDataType type, out TagInfo error_member)
		{
			error_member = null;
			type = _Old != null ? _Old.Copy() : File.NewTagDataTypeHelper();
			type.Name = _NameTxt.Text;
			type.SubInfo = null;
			type.DataSize = 0;
			TagDataType other = File.GetDataType(type.Name);
			if ((other != null && other != _Old) || (other == null && File.GetDataTypeNo(type.Name) != 0))
			{
				return (uint)TagDef.TagErrorId.OVERLAPPING_NAME;
			}
			switch ((string)_DataTypeSelectList.SelectedItem)
			{
				case "ARRAY":
					type.Type = (uint)TagDataType.TypeID.Array1;
					type.SubInfo = type.CreateSubInfo(TagDataType.TypeID.Array1);
					_Array.Apply((ArrayInfo)type.SubInfo);
					break;
				case "STRING":
					type.Type = (uint)TagDataType.TypeID.String;
					type.DataSize = _String.Length * 8;
					break;
				case "STRUCT":
					type.Type = (uint)TagDataType.TypeID.ExtendedStructure;
					StructureInfo structure = (StructureInfo)type.CreateSubInfo(TagDataType.TypeID.ExtendedStructure);
					foreach (DataGridViewRow row in _Members.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow))
					{
						TagInfo member = File.NewTagInfoHelper();
						member.Name = Convert.ToString(row.Cells[0].Value);
						member.TypeName = Convert.ToString(row.Cells[1].Value);
						member.Type = File.GetDataTypeNo(member.TypeName);
						if (member.Type == (uint)TagDataType.TypeID.Unknown)
						{
							error_member = member;
							return (uint)TagDef.TagErrorId.UNKNOWN_DATATYPE;
						}
						structure.MemberList.Add(member);
					}
					type.SubInfo = structure;
					break;
				default:
					return (uint)TagDef.TagErrorId.UNKNOWN_DATATYPE;
			}
			return type.IsValid(out error_member);
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData.Form
{
	using BradeVel.BaseClasses.EditDriver.TagData.Control;

	public class EditTagForm : System.Windows.Forms.Form
	{
		private readonly Button _OK = new Button();
		private readonly Label _Error = new Label { Dock = DockStyle.Bottom, Height = 20, ForeColor = Color.Red };
		private EditTagControl _Control;
		private TagFile _File;
		private TagInfo _Old;

		public EditTagForm()
		{
			Controls.Add(_Error);
			DialogButtons.Add(this, _OK);
			AcceptButton = _OK;
			_OK.Click += OnOK;
			Text = "Tag";
			ClientSize = new Size(360, 200);
		}

		protected virtual EditTagControl NewEditTagControl()
		{
			return new EditTagControl();
		}

		/// <summary>Opens a new tag (old null) or one of the file's tags for editing.</summary>
		public void Initialize(TagFile file, TagInfo old)
		{
			_File = file;
			_Old = old;
			_Control = NewEditTagControl();
			_Control.Dock = DockStyle.Fill;
			Controls.Add(_Control);
			_Control.BringToFront();
			_Control.Initialize(file, old);
		}

		/// <summary>Stores the tag in the file (in place of the one edited), or shows what is wrong.</summary>
		private void OnOK(object sender, EventArgs e)
		{
			TagInfo info;
			uint error = _Control.GetTagInfo(out info);
			if (error != 0)
			{
				_Error.Text = TagDef.GetErrorMessage(error);
				return;
			}
			_File.Tags.Remove(_Old);
			_File.SetTag(info);
			DialogResult = DialogResult.OK;
		}
	}

	public class EditDataTypeForm : System.Windows.Forms.Form
	{
		private readonly Button _OK = new Button();
		private readonly Label _Error = new Label { Dock = DockStyle.Bottom, Height = 20, ForeColor = Color.Red };
		private EditDataTypeControl _Control;
		private TagFile _File;
		private TagDataType _Old;

		public EditDataTypeForm()
		{
			Controls.Add(_Error);
			DialogButtons.Add(this, _OK);
			_OK.Click += OnOK;
			Text = "Data type";
			ClientSize = new Size(420, 320);
		}

		protected virtual EditDataTypeControl NewEditDataTypeControl()
		{
			return new EditDataTypeControl();
		}

		/// <summary>Opens a new type (old null) or one of the file's types for editing.</summary>
		public void Initialize(TagFile file, TagDataType old)
		{
			_File = file;
			_Old = old;
			_Control = NewEditDataTypeControl();
			_Control.Dock = DockStyle.Fill;
			Controls.Add(_Control);
			_Control.BringToFront();
			_Control.Initialize(file, old);
		}

		/// <summary>Stores the type in the file (in place of the one edited), or shows what is wrong.</summary>
		private void OnOK(object sender, EventArgs e)
		{
			TagDataType type;
			TagInfo member;
			uint error = _Control.GetDataType(out type, out member);
			if (error != 0)
			{
				_Error.Text = TagDef.GetErrorMessage(error) + (member == null ? "" : " (" + member.Name + ")");
				return;
			}
			_File.DataTypes.Remove(_Old);
			_File.SetDataType(type);
			DialogResult = DialogResult.OK;
		}
	}
}
