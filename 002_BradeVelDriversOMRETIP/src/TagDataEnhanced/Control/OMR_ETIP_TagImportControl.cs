using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using VirtualMode = BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced.Control
{
	/// <summary>
	/// Adds a "Paste Tags" button and Ctrl+V to the file import. Both file and clipboard text are
	/// analysed as a global-variable CSV by OMR_ETIP_ImportHandler.
	/// </summary>
	public class OMR_ETIP_TagImportControl : TagImportControl
	{
		private Button btPaste;
		private System.ComponentModel.IContainer components;
        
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

		#region Component Designer generated code, with the added "Paste Tags" button

		private void InitializeComponent()
		{
			btPaste = new Button();
			_SelectImportFilePanel.SuspendLayout();
			_FilterOptionPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _SelectImportFilePathButton
			//
			_SelectImportFilePathButton.Location = new System.Drawing.Point(454, 8);
			_SelectImportFilePathButton.Size = new System.Drawing.Size(114, 24);
			_SelectImportFilePathButton.Text = "Import From File ";
			// 
			// _SelectImportFilePath
			// 
			_SelectImportFilePath.Location = new System.Drawing.Point(128, 10);
			_SelectImportFilePath.Size = new System.Drawing.Size(316, 20);
			// 
			// _SelectImportFilePathTitle
			// 
			_SelectImportFilePathTitle.Location = new System.Drawing.Point(118, 8);
			_SelectImportFilePathTitle.Size = new System.Drawing.Size(120, 24);
			_SelectImportFilePathTitle.TabIndex = 4;
			_SelectImportFilePathTitle.Visible = false;
			// 
			// _SelectImportFilePanel
			// 
			_SelectImportFilePanel.Controls.Add(btPaste);
			_SelectImportFilePanel.Controls.SetChildIndex(btPaste, 0);
			this._SelectImportFilePanel.Controls.SetChildIndex(this._SelectImportFilePath, 0);
			this._SelectImportFilePanel.Controls.SetChildIndex(this._SelectImportFilePathButton, 0);
			this._SelectImportFilePanel.Controls.SetChildIndex(this._SelectImportFilePathTitle, 0);
			// 
			// btPaste
			// 
			btPaste.Location = new System.Drawing.Point(8, 8);
			btPaste.Name = "btPaste";
			btPaste.Size = new System.Drawing.Size(114, 24);
			btPaste.TabIndex = 1;
			btPaste.Text = "Paste Tags";
			btPaste.UseVisualStyleBackColor = true;
			btPaste.Click += new EventHandler(btPaste_Click);
			// 
			// OMR_ETIP_TagImportControl
			// 
			Name = "OMR_ETIP_TagImportControl";
			KeyDown += new KeyEventHandler(OMR_ETIP_TagImportControl_KeyDown);
			_SelectImportFilePanel.ResumeLayout(false);
			_SelectImportFilePanel.PerformLayout();
			_FilterOptionPanel.ResumeLayout(false);
			_FilterOptionPanel.PerformLayout();
			ResumeLayout(false);

		}
		#endregion
		
		public OMR_ETIP_TagImportControl()
		{
			InitializeComponent();

			// Set after InitializeComponent so the localized text replaces the fixed designer
			// captions.
			this.btPaste.Text = OMR_ETIPDef.GetString( "LABEL_PASTE_TAGS" );
			this._SelectImportFilePathButton.Text = OMR_ETIPDef.GetString( "LABEL_IMPORT_FROM_FILE" );
		}
		
		/// <summary>
		/// Initialization of internal DB
		/// </summary>
		/// <param name="dp">Driver definition information.</param>
		/// <param name="DrvAPIs">Driver definition information.</param>
		/// <param name="File">Driver tag file</param>
		/// <param name="MyPlcCode">PLC model code obtained by API</param>
		public override void Initialize( IDriverProperty dp, IDriverAPIs DrvAPIs, TagFile File, uint MyPlcCode )
		{
			base.Initialize( dp, DrvAPIs, File, MyPlcCode );
			//Initial initial value of dialog path display and import file path display
			this._SelectImportFilePath.Text = Path.Combine( _SelectImportFilePathDialog.InitialDirectory, _SelectImportFilePathDialog.FileName );
			this._SelectImportFilePathDialog.Filter = TagDef.GetString( "IMPORT_FILTER_MODEL" );
			this._SelectImportFilePathDialog.Title = OMR_ETIPDef.GetString( "SelectImportFilePathDialogTitle" );
		}

		#region Override methods for tag import processing
		/// <summary>
		/// For filter setting
		/// Set import ProEX format select position
		/// </summary>
		protected override int GetProEXFormatImportFilterIndex
		{
			get	{ return 1; }
		}


		/// <summary>
		/// Analyze vendor-specific files
		/// </summary>
		/// <param name="progDlg">Progress window</param>
		/// <param name="importFileInfo">Import file information</param>
		/// <param name="ExportInfo">Export information (simulation pass for PLC driver)</param>
		/// <param name="DataTypeList">Analyzed data type list  (compatible with FP-iTDE prototype)</param>
		/// <param name="TagList">Analyzed tag list (compatible with FP-iTDE prototype)</param>
		/// <param name="ScopeList">List of analyzed scope (compatible FP-iTDE prototype)</param>
		/// <param name="AddrInfoList">Analyzed addressing information (compatible FP-iTDE prototype)</param>
		/// <returns>Analysis log (null: Error occurred before analysis processing, ImportTag.FatalError==0: Analysis result OK)</returns>
		protected override ImportLog AnalyzeVender( TagDataProgressForm progDlg, ImportFileInfo importFileInfo, out ExportDriverInfo ExportInfo,
				out ArrayList DataTypeList, out ArrayList TagList, out ArrayList ScopeList, out ArrayList AddrInfoList )
		{
			//Work area
			DriverTagData dtd = (DriverTagData)_DrvProp.NewDriverTagDataHelper();
			// Every out parameter is set before any early return. On failure, callers get empty
			// lists and a null ExportInfo, never unassigned values.
			ExportInfo = null;
			DataTypeList = new ArrayList();
			TagList = new ArrayList();
			ScopeList = new ArrayList();
			AddrInfoList = new ArrayList();

			// File type check (support only csv)
			if( System.IO.Path.GetExtension( importFileInfo.FilePath ).ToLower().CompareTo( ".csv" ) != 0 )
			{
                            // The extension is lower-cased first, so ".CSV" is accepted too. Any
                            // other extension gives fatal error 5 without opening the file.
                            return new ImportLog(ImportLog.WorkKind.ANALYZING, importFileInfo.FilePath) { FatalError = 5 };
			}
			//Analyze global variable CSV file
			OMR_ETIP_TagFile TagFile = (OMR_ETIP_TagFile)_DrvProp.NewTagFileHelper();
			TagFile.Parent = dtd;//Set driver file
			//Analyze global variable CSV file
			OMR_ETIP_ImportHandler importHandler = new OMR_ETIP_ImportHandler( progDlg, TagFile, OMR_ETIPDef.IMPORT_FILE_TYPE.GLOBAL_VARS_CSV_FILE, importFileInfo.FilePath );
			// A non-zero Open result means the source could not be read. It is reported as fatal
			// error 6.
			if( importHandler.Open() != 0 )
			{
                            return new ImportLog(ImportLog.WorkKind.ANALYZING, importFileInfo.FilePath) { FatalError = 6 };
			}
			// Only DataTypeList and TagList are refilled here. ScopeList and AddrInfoList always
			// stay empty.
			return importHandler.GetAnalyzeData( importFileInfo.FilePath, out DataTypeList, out TagList );
		}


		/// <summary>
		/// Analyze csv from clipboard.
		/// </summary>
		/// <param name="progDlg">Progress window</param>
		/// <param name="ImportData">Clipboard information in CSV format</param>
		/// <param name="ExportInfo">Export information (simulation pass for PLC driver)</param>
		/// <param name="DataTypeList">Analyzed data type list</param>
		/// <param name="TagList">Analyzed tag list (compatible with FP-iTDE prototype)</param>
		/// <param name="ScopeList">Analyzed Scope list (compatible with FP-iTDE prototype)</param>
		/// <param name="AddrInfoList">Analyzed addressing information (compatible with FP-iTDE prototype)</param>
		/// <returns>Analysis log (null: Error occurred before analysis processing, ImportTag.FatalError==0: Analysis result OK)</returns>
		private ImportLog AnalyzeClipboard( TagDataProgressForm progDlg, string ImportData, out ExportDriverInfo ExportInfo,
				out ArrayList DataTypeList, out ArrayList TagList, out ArrayList ScopeList, out ArrayList AddrInfoList )
		{
			//Work area
			DriverTagData dtd = (DriverTagData)_DrvProp.NewDriverTagDataHelper();
			ExportInfo = null;
			DataTypeList = new ArrayList();
			TagList = new ArrayList();
			ScopeList = new ArrayList();
			AddrInfoList = new ArrayList();

			//Analyze global variable CSV file
			OMR_ETIP_TagFile TagFile = (OMR_ETIP_TagFile)_DrvProp.NewTagFileHelper();
			TagFile.Parent = dtd;//Set driver file
			//Analyze global variable CSV file
			OMR_ETIP_ImportHandler importHandler = new OMR_ETIP_ImportHandler( progDlg, TagFile, OMR_ETIPDef.IMPORT_FILE_TYPE.GLOBAL_VARS_CLIPBOARD, ImportData );
			if( importHandler.Open() != 0 )
			{
                            // Clipboard data has no file path, so the log carries the clipboard
                            // label written into _SelectImportFilePath by ImportTagsFromClipbpard.
                            return new ImportLog(ImportLog.WorkKind.ANALYZING, _SelectImportFilePath.Text) { FatalError = 6 };
			}
			return importHandler.GetAnalyzeData( _SelectImportFilePath.Text, out DataTypeList, out TagList );
		}


		/// <summary>
		/// Generate vendor-specific tag list control
		/// </summary>
		/// <returns>Created tag list control</returns>
		protected override VirtualMode.TagListViewControl NewAnalyzeTagListView()
		{
			return ( new OMR_ETIP_TagListViewControl() );
		}
		#endregion

		#region Event Handler
		private void btPaste_Click( object sender, EventArgs e )
		{
			//Import tag from clipbpard
			this.ImportTagsFromClipbpard();
		}

		private void OMR_ETIP_TagImportControl_KeyDown( object sender, KeyEventArgs e )
		{
			//Stick it when you press Ctrl + V
			if( e.Control && e.KeyCode == Keys.V )
			{
				this.ImportTagsFromClipbpard();
			}
		}

		//Analysis and import of tag information in clipboard
		public void ImportTagsFromClipbpard()
		{
			// Clipboard.GetDataObject can return null. The resulting exception in the overload
			// below is caught there, so the paste does nothing.
			this.ImportTagsFromClipbpard( Clipboard.GetDataObject() );
		}

		//Analysis and import of tag information in clipboard
		public void ImportTagsFromClipbpard( IDataObject data )
		{
			string importData;
			try{
				// GetData returns null when there is no Unicode text, and ToString then throws.
				// Any failure returns before the label or the analysis results change.
				importData = data.GetData( DataFormats.UnicodeText ).ToString();
			}
			catch{
				return;
			}

			//Update label
			//Overwrite file name.(Since it is meaningless as it is, it has been fixed in the import form of the control)
			this._SelectImportFilePath.Text = OMR_ETIPDef.GetString("LABEL_IMPORT_FROM_CLIPBOARD");

			//Show progress
			string AnalyzeProcTitle = TagDef.GetString("DIALOG_TITLE_PROGRESS_ANALYZE");
			string AnalyzeProcMsg = TagDef.GetString("DIALOG_MSG_PROGRESS_ANALYZE");
			using( TagDataProgressForm progDlg = new TagDataProgressForm( AnalyzeProcTitle, AnalyzeProcMsg ) )
			{
				progDlg.Owner = this.FindForm();
				// The results go into the base fields read by the display calls below. The
				// progress dialog is disposed as soon as analysis ends.
				_AnalyzeLog = AnalyzeClipboard( progDlg, importData, out _ExportInfo, out _DataTypeList, out _TagList, out _ScopeList, out _AddressInfoList );
			}

			//Display analysis completion dialog
			AnalyzeCompleteShowDlg();
			// The log, list and button states are refreshed only after the analysis fields are
			// replaced.
			OutputLog();
			UpdateListView();
			UpdateButtonEnabled();

			//Analysis is complete, so discard the filter
			if(_FilterDialog!=null)
			{
				// The old filter was built for the previous results, so it is disposed and not
				// reused.
				_FilterDialog.Dispose();
				_FilterDialog = null;
			}
		}
		#endregion Event Handler
	}
}
