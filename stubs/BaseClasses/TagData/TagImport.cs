// Stand-in for the editor SDK's tag import (EditDriver.TagData.Control and .Form): the import control
// with its file flow (file dialog -> the driver's AnalyzeVender -> the result list with its log, and a
// name filter), the import form that brings the result into the tag file on OK, and the progress dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class TagImportControl : UserControl
	{
		protected Panel _SelectImportFilePanel;
		protected Panel _FilterOptionPanel;
		protected Button _SelectImportFilePathButton;
		protected TextBox _SelectImportFilePath;
		protected Label _SelectImportFilePathTitle;
		protected OpenFileDialog _SelectImportFilePathDialog;
		protected IDriverProperty _DrvProp;
		protected ImportLog _AnalyzeLog;
		protected ExportDriverInfo _ExportInfo;
		protected ArrayList _DataTypeList = new ArrayList();
		protected ArrayList _TagList = new ArrayList();
		protected ArrayList _ScopeList = new ArrayList();
		protected ArrayList _AddressInfoList = new ArrayList();
		/// <summary>The name filter dialog, made when first opened for the current result.</summary>
		protected System.Windows.Forms.Form _FilterDialog;
		private readonly Button _FilterButton;
		private readonly Label _ResultLabel;
		private TagListViewControl _ResultList;
		private TagFile _File;
		/// <summary>The form's OK button, enabled while there is a result to import.</summary>
		internal Button _OkButton;

		public TagImportControl()
		{
			_SelectImportFilePathTitle = new Label { Text = "File", Location = new Point(8, 12), Size = new Size(40, 20) };
			_SelectImportFilePath = new TextBox { ReadOnly = true, Location = new Point(50, 10), Size = new Size(390, 20) };
			_SelectImportFilePathButton = new Button { Text = "Import From File", Location = new Point(450, 8), Size = new Size(114, 24) };
			_SelectImportFilePathButton.Click += (sender, e) =>
			{
				if (_SelectImportFilePathDialog.ShowDialog(this) == DialogResult.OK) ImportFile(_SelectImportFilePathDialog.FileName);
			};
			_SelectImportFilePanel = new Panel { Dock = DockStyle.Top, Height = 40 };
			_SelectImportFilePanel.Controls.AddRange(new System.Windows.Forms.Control[] { _SelectImportFilePathTitle, _SelectImportFilePath, _SelectImportFilePathButton });
			_FilterButton = new Button { Text = "Filter...", Location = new Point(8, 2), Size = new Size(114, 24), Enabled = false };
			_FilterButton.Click += (sender, e) => ShowFilter();
			_ResultLabel = new Label { Location = new Point(130, 6), AutoSize = true };
			_FilterOptionPanel = new Panel { Dock = DockStyle.Top, Height = 30 };
			_FilterOptionPanel.Controls.AddRange(new System.Windows.Forms.Control[] { _FilterButton, _ResultLabel });
			_SelectImportFilePathDialog = new OpenFileDialog();
			Controls.Add(_FilterOptionPanel);
			Controls.Add(_SelectImportFilePanel);
			Size = new Size(600, 400);
		}

		/// <summary>The filter entry of the file dialog selected first.</summary>
		protected virtual int GetProEXFormatImportFilterIndex
		{
			get { return 1; }
		}

		public virtual void Initialize(IDriverProperty dp, IDriverAPIs DrvAPIs, TagFile File, uint MyPlcCode)
		{
			_DrvProp = dp;
			_File = File;
			_SelectImportFilePathDialog.InitialDirectory = Environment.CurrentDirectory;
			_SelectImportFilePathDialog.Filter = TagDef.GetString("IMPORT_FILTER_MODEL");
			_SelectImportFilePathDialog.FilterIndex = GetProEXFormatImportFilterIndex;
			_ResultList = NewAnalyzeTagListView();
			_ResultList.HasAnalyzePage = true;
			_ResultList.Dock = DockStyle.Fill;
			Controls.Add(_ResultList);
			_ResultList.BringToFront();
			_ResultList.Initialize(DrvAPIs, (ushort)MyPlcCode, null, null);
		}

		/// <summary>The SDK reads no vendor format of its own: every file is refused (fatal error 5).</summary>
		protected virtual ImportLog AnalyzeVender(TagDataProgressForm progDlg, ImportFileInfo importFileInfo, out ExportDriverInfo ExportInfo,
			out ArrayList DataTypeList, out ArrayList TagList, out ArrayList ScopeList, out ArrayList AddrInfoList)
		{
			ExportInfo = null;
			DataTypeList = new ArrayList();
			TagList = new ArrayList();
			ScopeList = new ArrayList();
			AddrInfoList = new ArrayList();
			return new ImportLog(ImportLog.WorkKind.ANALYZING, importFileInfo.FilePath) { FatalError = 5 };
		}

		protected virtual TagListViewControl NewAnalyzeTagListView()
		{
			return new TagListViewControl();
		}

		/// <summary>Analyses a file (what the Import From File button does with the file chosen) and shows the result.</summary>
		public void ImportFile(string path)
		{
			_SelectImportFilePath.Text = path;
			using (TagDataProgressForm progDlg = new TagDataProgressForm(TagDef.GetString("DIALOG_TITLE_PROGRESS_ANALYZE"), TagDef.GetString("DIALOG_MSG_PROGRESS_ANALYZE")))
			{
				progDlg.Owner = FindForm();
				_AnalyzeLog = AnalyzeVender(progDlg, new ImportFileInfo(path), out _ExportInfo, out _DataTypeList, out _TagList, out _ScopeList, out _AddressInfoList);
			}
			AnalyzeCompleteShowDlg();
			OutputLog();
			UpdateListView();
			UpdateButtonEnabled();
			if (_FilterDialog != null)
			{
				_FilterDialog.Dispose();
				_FilterDialog = null;
			}
		}

		/// <summary>Shows the outcome of the analysis beside the filter button.</summary>
		protected void AnalyzeCompleteShowDlg()
		{
			_ResultLabel.Text = _AnalyzeLog.FatalError != 0
				? string.Format(TagDef.GetString("MSG_ANALYZE_FATAL"), _AnalyzeLog.FatalError)
				: string.Format(TagDef.GetString("MSG_ANALYZE_DONE"), _AnalyzeLog[ImportLog.DataKind.Tag].SuccessCount, _AnalyzeLog[ImportLog.DataKind.Tag].ErrorCount,
					_AnalyzeLog[ImportLog.DataKind.DataType].SuccessCount, _AnalyzeLog[ImportLog.DataKind.DataType].ErrorCount);
		}

		protected void OutputLog()
		{
			_ResultList.ShowLog(_AnalyzeLog);
		}

		/// <summary>Lists the analysed tags and types; member types are found among the analysed types, then in the file.</summary>
		protected void UpdateListView()
		{
			_ResultList.SetItems(_TagList, _DataTypeList, _ScopeList,
				name => _DataTypeList.Cast<TagDataType>().FirstOrDefault(t => t.Name == name) ?? _File.GetDataType(name));
		}

		protected void UpdateButtonEnabled()
		{
			bool result = _AnalyzeLog.FatalError == 0 && _TagList.Count + _DataTypeList.Count > 0;
			_FilterButton.Enabled = result;
			if (_OkButton != null)
			{
				_OkButton.Enabled = result;
			}
		}

		private void ShowFilter()
		{
			if (_FilterDialog == null)
			{
				_FilterDialog = new System.Windows.Forms.Form { Text = "Filter", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(260, 66), StartPosition = FormStartPosition.CenterParent };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(177, 36) };
				_FilterDialog.Controls.AddRange(new System.Windows.Forms.Control[] { new TextBox { Name = "Text", Location = new Point(8, 8), Width = 244 }, ok });
				_FilterDialog.AcceptButton = ok;
			}
			if (_FilterDialog.ShowDialog(this) == DialogResult.OK)
			{
				string text = _FilterDialog.Controls["Text"].Text;
				_ResultList.SetFilters(null, text == "" ? null : (Func<TreeListViewItem, bool>)(row => row.Texts[0].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
			}
		}

		/// <summary>Brings the analysed types and tags into the tag file. A type failing its own check is
		/// left out, and so is a tag whose type the file does not know; returns what was left out, and why.</summary>
		internal List<string> ApplyToFile()
		{
			List<string> refused = new List<string>();
			foreach (TagDataType type in _DataTypeList)
			{
				TagInfo member;
				uint error = type.IsValid(out member);
				if (error == 0) _File.SetDataType(type); else refused.Add(type.Name + ": " + TagDef.GetErrorMessage(error));
			}
			foreach (TagInfo tag in _TagList)
			{
				if (_File.GetDataTypeNo(tag.TypeName) != 0) _File.SetTag(tag); else refused.Add(tag.Name + ": " + TagDef.GetErrorMessage((uint)TagDef.TagErrorId.UNKNOWN_DATATYPE));
			}
			return refused;
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData.Form
{
	using BradeVel.BaseClasses.EditDriver.TagData.Control;

	/// <summary>The OK/Cancel row of the tag-data dialogs.</summary>
	internal static class DialogButtons
	{
		internal static FlowLayoutPanel Add(System.Windows.Forms.Form form, Button ok)
		{
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.Text = "OK";
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			panel.Controls.Add(cancel);
			panel.Controls.Add(ok);
			form.Controls.Add(panel);
			form.CancelButton = cancel;
			form.StartPosition = FormStartPosition.CenterParent;
			return panel;
		}
	}

	public class TagDataProgressForm : System.Windows.Forms.Form
	{
		public TagDataProgressForm(string title, string message)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 60);
			Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
		}

		/// <summary>Whose progress the dialog stands for.</summary>
		public ICounterOwner CounterOwner { get; private set; }

		public void SetCounterOwner(ICounterOwner owner)
		{
			CounterOwner = owner;
		}
	}

	public class TagImportForm : System.Windows.Forms.Form
	{
		protected Panel _pnlOKCancel;
		private readonly Button _OK = new Button { Enabled = false };
		private TagImportControl _Control;

		public TagImportForm()
		{
			_pnlOKCancel = DialogButtons.Add(this, _OK);
			_OK.Click += OnOK;
			Text = "Import tags";
			ClientSize = new Size(640, 480);
		}

		protected virtual TagImportControl NewTagImportControl()
		{
			return new TagImportControl();
		}

		public void Initialize(IDriverProperty dp, IDriverAPIs apis, TagFile file, uint plcCode)
		{
			_Control = NewTagImportControl();
			_Control.Dock = DockStyle.Fill;
			_Control._OkButton = _OK;
			Controls.Add(_Control);
			_Control.BringToFront();
			_Control.Initialize(dp, apis, file, plcCode);
		}

		private void OnOK(object sender, EventArgs e)
		{
			List<string> refused = _Control.ApplyToFile();
			if (refused.Count > 0)
			{
				MessageBox.Show(this, TagDef.GetString("MSG_IMPORT_REFUSED") + Environment.NewLine + string.Join(Environment.NewLine, refused), Text);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
