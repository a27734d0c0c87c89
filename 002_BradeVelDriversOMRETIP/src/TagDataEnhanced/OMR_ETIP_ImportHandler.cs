/*
 * Turns a tab-separated table of global variables, pasted as text or read from a file, into lists
 * of tags and data types. Open loads the table and fixes which columns hold the name, data type
 * and comment. GetAnalyzeData needs a successful Open: it first folds rows with dotted names into
 * structure types, then builds one TagInfo per remaining row. GetDataType resolves each type name
 * from the tag file or _ImportDataTypeList, and otherwise creates string and array types on
 * demand. Every type created during analysis is kept in _ImportDataTypeList and returned with the
 * tags, and each outcome is written to the shared ImportLog.
 */
#region using
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Data;

using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
#endregion

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
	public class OMR_ETIP_ImportHandler : ICounterOwner
	{
		#region Parameter Declaration

		private OMR_ETIP_TagFile _TagFile;
		protected Counter _AnalyzeCounter;
		private ImportLog _importLog;
		private TagDataProgressForm _ProgressDlg;

		private OMR_ETIPDef.IMPORT_FILE_TYPE _ImportType;
		private string _ImportData;

		/// <summary>
		/// Column positions chosen by Open; every later read of a row's name, type or comment goes
		/// through these three fields.
		/// </summary>
		private int _VariableNameIndex;
		private int _DataTypeIndex;
		private int _CommentIndex;

		/// <summary>
		/// Positions used only when the header lacks the NAME, DATATYPE and COMMENT names but has
		/// at least five columns.
		/// </summary>
		private const int OMR_ETIP_VARIABLE_NAME_DEFAULT_INDEX	= 1;
		private const int OMR_ETIP_DATA_TYPE_DEFAULT_INDEX		= 2;
		private const int OMR_ETIP_COMMENT_DEFAULT_INDEX		= 4;

		private const int OMR_ETIP_GLOBAL_VARIABLES_MIN_COLUMNS = 5;
		private const int OMR_ETIP_STRUCTURE_CSV_MIN_COLUMNS	= 3;

		/// <summary>
		/// Filled by ImportGlobalVariables; SearchAndExtractStructureData then rewrites and removes
		/// rows in place before tags are built from it.
		/// </summary>
		private DataTable _GlobalVariablesTable;

		/// <summary>
		/// Keyed by type name; holds the string, array and structure types made during analysis,
		/// and is checked before a new type is made so each name is created once.
		/// </summary>
		private Hashtable _ImportDataTypeList;
		private int _ImportedStructuresCount;
		/// <summary>
		/// Set from the structure dialog's check box; once true, later structures keep their
		/// STRUCT__n name without asking.
		/// </summary>
		private bool _bAutoNameStructure;

		/// <summary>
		/// The progress dialog reads the counter through this property after SetCounterOwner(this);
		/// the counter is only created in GetAnalyzeData.
		/// </summary>
		Counter ICounterOwner.Counter
		{
			get{ return _AnalyzeCounter; }
		}


		#endregion

		#region Constructor

		/// <summary>
		/// Only stores its inputs; nothing is read until Open is called.
		/// </summary>
		public OMR_ETIP_ImportHandler(TagDataProgressForm progDlg, OMR_ETIP_TagFile File, OMR_ETIPDef.IMPORT_FILE_TYPE ImportType, string ImportData)
		{
			_ProgressDlg = progDlg;
			_TagFile = File;
			_ImportType = ImportType;
			_ImportData = ImportData;

			_ImportDataTypeList = new Hashtable();
		}

		#endregion

		#region Init / Analyze

		/// <summary>
		/// Returns 0 when the table loaded and the three columns were found, -1 otherwise, or the
		/// nonzero result of ImportGlobalVariables.
		/// </summary>
		public int Open()
		{
			int retval = ImportGlobalVariables(_ImportType, _ImportData, out _GlobalVariablesTable);

			if (retval != 0)
			{
				return retval;
			}

			// Named headers win, so their columns may be in any order.
			if (   _GlobalVariablesTable.Columns.Contains("NAME")
				&& _GlobalVariablesTable.Columns.Contains("DATATYPE")
				&& _GlobalVariablesTable.Columns.Contains("COMMENT"))
			{
				_VariableNameIndex	= _GlobalVariablesTable.Columns["NAME"].Ordinal;
				_DataTypeIndex		= _GlobalVariablesTable.Columns["DATATYPE"].Ordinal;
				_CommentIndex		= _GlobalVariablesTable.Columns["COMMENT"].Ordinal;
			}
			else if (_GlobalVariablesTable.Columns.Count >= OMR_ETIP_GLOBAL_VARIABLES_MIN_COLUMNS)
			{
				// Without named headers the layout is fixed by position: name in column 1, type in
				// column 2, comment in column 4.
				_VariableNameIndex = OMR_ETIP_VARIABLE_NAME_DEFAULT_INDEX;
				_DataTypeIndex = OMR_ETIP_DATA_TYPE_DEFAULT_INDEX;
				_CommentIndex = OMR_ETIP_COMMENT_DEFAULT_INDEX;
			}
			else
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Returns the log even after a failure, with FatalError set; the two lists then hold only
		/// what was added before the failure.
		/// </summary>
		public ImportLog GetAnalyzeData(string filepath, out ArrayList DataTypeList, out ArrayList TagList)
		{
			DataTypeList = new ArrayList();
			TagList = new ArrayList();
			_AnalyzeCounter = new Counter();
			_ProgressDlg.SetCounterOwner(this);

			_importLog = new ImportLog(ImportLog.WorkKind.Import, filepath);
	
			_ProgressDlg.Show();
			try
			{
				// Must run before the loop below, so that rows of structure members are merged
				// into one row per structure variable and their types already exist.
				SearchAndExtractStructureData();

				foreach (DataRow row in _GlobalVariablesTable.Rows)
				{
					TagInfo oTagInfo = _TagFile.NewTagInfoHelper();

					oTagInfo.Name			= row.ItemArray[_VariableNameIndex].ToString();
					oTagInfo.TypeName		= row.ItemArray[_DataTypeIndex].ToString();
					// May add new string or array types to _ImportDataTypeList as a side effect.
					oTagInfo.Type			= GetDataType(oTagInfo.TypeName);

					// A rejected name can also have been logged as a DataType error inside
					// GetDataType; here it is counted once more as a Tag error and the row is
					// skipped.
					if (OMR_ETIP_TagFile.IsNonSupportedDataType(oTagInfo.TypeName) || oTagInfo.Type == (uint)TagDataType.TypeID.Unknown)
					{
						_importLog.AddLog(ImportLog.DataKind.Tag, LogList.LogKind.Error, oTagInfo.Name, OMR_ETIPDef.GetString("MSG_ERROR_DT_UNKNOWN"));
						_importLog[ImportLog.DataKind.Tag].ErrorCount++;
						continue;
					}

					if (oTagInfo.Type == (uint)TagDataType.TypeID.Array1)
					{
						// GetDataType registered the array under the generated name, so the tag
						// points at that entry; for example INT[0..9] becomes ARRAY__0__9__INT.
						string[] strings = SplitArrayString(oTagInfo.TypeName);

						// A type already known by its generated name has no bracket part and is
						// kept as it is.
						if (strings != null && strings.Length >= 3)
						{
							oTagInfo.TypeName = strings[0];
						}
					}

					// GetDataTypeString keys string types with parentheses, so STRING[10] becomes
					// STRING(10) to match that entry.
					if (oTagInfo.Type == (uint)TagDataType.TypeID.String)
					{
						oTagInfo.TypeName = oTagInfo.TypeName.Replace('[', '(');
						oTagInfo.TypeName = oTagInfo.TypeName.Replace(']', ')');
					}

					oTagInfo.Comment		= row.ItemArray[_CommentIndex].ToString();
					oTagInfo.SetCommentFlag();

					TagList.Add(oTagInfo);					
					_importLog.AddLogWithResource(ImportLog.DataKind.Tag, LogList.LogKind.Success, oTagInfo.Name, "XML_INFO_ANALYZE_SUCCESS");
					_importLog[ImportLog.DataKind.Tag].SuccessCount++;
				}

				// Every type in the table is returned, including structures and arrays used only
				// as members; Hashtable gives no fixed order.
				foreach (string key in _ImportDataTypeList.Keys)
				{
					TagDataType oDataType = (TagDataType)_ImportDataTypeList[key];					
					DataTypeList.Add(oDataType);					
					_importLog.AddLogWithResource(ImportLog.DataKind.DataType, LogList.LogKind.Success, oDataType.Name, "XML_INFO_ANALYZE_SUCCESS");
					_importLog[ImportLog.DataKind.DataType].SuccessCount++;
				}
			}
			catch (Exception e)
			{
				_importLog.FatalError = TagDef.GetErrorCodeFromErrorException(e);
			}
			finally
			{
				_ProgressDlg.Close();
			}

			return _importLog;
		}

		/// <summary>
		/// Checks in this order: the tag file, types already imported, a STRING prefix, a '[' for
		/// arrays. The string check comes first, so STRING[10] is read as a string, not an array.
		/// </summary>
		private uint GetDataType(string DataTypeName)
		{
			uint DataType = _TagFile.GetDataTypeNo(DataTypeName);

			if (DataType != (uint)TagDataType.TypeID.Unknown)
			{
				return DataType;
			}

			if (_ImportDataTypeList.Contains(DataTypeName))
			{
				return ((TagDataType)_ImportDataTypeList[DataTypeName]).Type;
			}

			if (DataTypeName.Length >= 6 && DataTypeName.Substring(0, 6) == "STRING")
			{
				return GetDataTypeString(DataTypeName);
			}

			if (DataTypeName.IndexOf('[', 0) != -1)
			{
				return GetDataTypeArray(DataTypeName);
			}

			// Both remaining paths give Unknown; only a name the tag file marks as non-supported
			// is logged here.
			if (OMR_ETIP_TagFile.IsNonSupportedDataType(DataTypeName))
			{
				_importLog.AddLog(ImportLog.DataKind.DataType, LogList.LogKind.Error, DataTypeName, OMR_ETIPDef.GetResourceMgr().GetString("MSG_ERROR_DT_UNKNOWN"));
				_importLog[ImportLog.DataKind.DataType].ErrorCount++;
				return (uint)TagDataType.TypeID.Unknown;
			}

			return (uint)TagDataType.TypeID.Unknown;
		}

		/// <summary>
		/// Uses the three parts from SplitArrayString: generated name, element type and bracket
		/// text. Returns Array1 when the generated name is already known, or after registering a
		/// new array type.
		/// </summary>
		private uint GetDataTypeArray(string DataTypeName)
		{
			string[] strings = SplitArrayString(DataTypeName);

			if (strings != null && strings.Length >= 3)
			{
				string strDims		= strings[2];
				string strDataType	= strings[1];
				string strName		= strings[0];

				if (_TagFile.GetDataTypeNo(strName) != (uint)TagDataType.TypeID.Unknown)
				{
					return (uint)TagDataType.TypeID.Array1;
				}

				if (_ImportDataTypeList.Contains(strName))
				{
					return (uint)TagDataType.TypeID.Array1;
				}

				// Recursion resolves the element type first, so an element type such as STRING[8]
				// or a structure is registered before the array that uses it.
				uint BaseDataType = GetDataType(strDataType);
				if (BaseDataType != (uint)TagDataType.TypeID.Unknown)
				{
					TagDataType oDataType = _TagFile.NewTagDataTypeHelper();

					oDataType.Name							= strName;
					oDataType.Type							= (uint)TagDataType.TypeID.Array1;
					oDataType.SubInfo						= oDataType.CreateSubInfo(TagDataType.TypeID.Array1);

					// These kinds are named types whose own name must be kept; other element types
					// are normalised through the tag file's number-to-name lookup.
					if (   BaseDataType == (uint)TagDataType.TypeID.ExtendedStructure 
						|| BaseDataType == (uint)TagDataType.TypeID.String
						|| BaseDataType == (uint)TagDataType.TypeID.Array1)
					{
						oDataType.SubInfo.BaseType			= BaseDataType;
						oDataType.SubInfo.BaseTypeName		= strDataType;
					}
					else
					{
						oDataType.SubInfo.BaseType			= _TagFile.GetDataTypeNo(strDataType);
						oDataType.SubInfo.BaseTypeName		= _TagFile.GetDataTypeName(oDataType.SubInfo.BaseType);
					}

					ArrayInfo oArrayInfo		= (ArrayInfo)oDataType.SubInfo;
					ArrayList DimensionList		= GetDimensions(strDims);

					// With no usable dimension the type is not registered and the tag is treated
					// as Unknown.
					if (DimensionList.Count < 1)
					{
						return (uint)TagDataType.TypeID.Unknown;
					}

					foreach (ArrayInfo.DimensionInfo dim in DimensionList)
					{
						oArrayInfo.DimensionList.Add(dim);
					}

					_ImportDataTypeList[strName] = oDataType;

					return (uint)TagDataType.TypeID.Array1;
				}
			}

			return (uint)TagDataType.TypeID.Unknown;
		}

		/// <summary>
		/// For INT[0..9] returns { "ARRAY__0__9__INT", "INT", "[0..9]" }. Returns null when there
		/// is no ']', no '[', or at most one character before the '['.
		/// </summary>
		private string[] SplitArrayString(string ArrayString)
		{
			int firstBracket = ArrayString.IndexOf('[');
			int secondBracket = ArrayString.IndexOf(']');

			if (firstBracket <= 1 || secondBracket == -1)
			{
				return null;
			}
				
			string[] SplitArray		= new string[3];

			SplitArray[2]			= ArrayString.Substring(firstBracket, secondBracket + 1 - firstBracket);
			SplitArray[1]			= ArrayString.Substring(0, firstBracket);

			string cleanedEscSeq	= SplitArray[2];

			// Brackets, ranges and commas each become "__" so the generated name has only name
			// characters.
			cleanedEscSeq			= cleanedEscSeq.Replace("[", "__");
			cleanedEscSeq			= cleanedEscSeq.Replace("]", "__");
			cleanedEscSeq			= cleanedEscSeq.Replace("..", "__");
			cleanedEscSeq			= cleanedEscSeq.Replace(",", "__");

			SplitArray[0]			= "ARRAY" + cleanedEscSeq + SplitArray[1];

			return SplitArray;
		}

		/// <summary>
		/// For "[0..9]" the brackets are stripped, "0..9" becomes "0.9" and splits into bounds 0
		/// and 9. Each comma-separated part that yields exactly two values adds one dimension.
		/// </summary>
		private ArrayList GetDimensions(string ArrayElement)
		{
			ArrayList Dimensions = new ArrayList();

			if (ArrayElement.Length >= 6 || ArrayElement[0] == '[' || ArrayElement[ArrayElement.Length-1] == ']')
			{
				ArrayElement = ArrayElement.Replace("[", string.Empty);
				ArrayElement = ArrayElement.Replace("]", string.Empty);

				string[] strs = ArrayElement.Split(',');

				ArrayInfo.DimensionInfo dim = new ArrayInfo.DimensionInfo();
				foreach (string str in strs)
				{
					string[] values = str.Replace("..", ".").Split('.');

					if (values.Length == 2)
					{
						try
						{
							dim.LowerBound = int.Parse(values[0]);
							dim.UpperBound = int.Parse(values[1]);
						}
						catch
						{
							// A part whose bounds are not integers still adds a dimension, with
							// both bounds 0.
							dim.LowerBound = 0;
							dim.UpperBound = 0;
						}

						Dimensions.Add(dim);
					}
				}
			}

			return Dimensions;
		}

		/// <summary>
		/// For STRING[10] the name becomes STRING(10) and DataSize is 10 * 8 = 80. Empty or missing
		/// parentheses give Unknown.
		/// </summary>
		private uint GetDataTypeString(string DataTypeName)
		{
			DataTypeName = DataTypeName.Replace('[', '(');
			DataTypeName = DataTypeName.Replace(']', ')');

			int firstBracket	= DataTypeName.IndexOf('(');
			int secondBracket	= DataTypeName.IndexOf(')');

			// A gap of less than 2 means nothing lies between the parentheses, as in STRING().
			if (firstBracket == -1 || secondBracket == -1 || secondBracket - firstBracket < 2)
			{
				return (uint)TagDataType.TypeID.Unknown;
			}

			if (_TagFile.GetDataTypeNo(DataTypeName) != (uint)TagDataType.TypeID.Unknown)
			{
				return (uint)TagDataType.TypeID.String;
			}

			if (_ImportDataTypeList.Contains(DataTypeName))
			{
				return (uint)TagDataType.TypeID.String;
			}

			TagDataType oTagDataType = _TagFile.NewTagDataTypeHelper();
			oTagDataType.Type = (uint)TagDataType.TypeID.String;
			oTagDataType.Name = DataTypeName;

			try
			{
				// A size that is not a valid uint throws, and the type is rejected without being
				// registered.
				oTagDataType.DataSize = uint.Parse(DataTypeName.Substring(firstBracket + 1, secondBracket - (firstBracket + 1)));
				oTagDataType.DataSize = oTagDataType.DataSize * 8;
			}
			catch
			{
				return (uint)TagDataType.TypeID.Unknown;
			}

			_ImportDataTypeList[DataTypeName] = oTagDataType;

			return (uint)TagDataType.TypeID.String;
		}

		/// <summary>
		/// GLOBAL_VARS_CLIPBOARD means ImportData holds the pasted text itself, while the file type treats it as
		/// a path. The data needs a header line plus at least one row. Headers need 3 to 64
		/// tab-separated columns. Data rows with fewer than 3 columns, or with more columns than
		/// the header, are dropped without a log entry. Any exception gives -1.
		/// </summary>
		private int ImportGlobalVariables(OMR_ETIPDef.IMPORT_FILE_TYPE ImportType, string ImportData, out DataTable table)
		{
			// Created before the try so the out value is always set, even when -1 is returned.
			table = new System.Data.DataTable();

			try
			{
				string[] TableLines;

				switch(ImportType)
				{
					case OMR_ETIPDef.IMPORT_FILE_TYPE.GLOBAL_VARS_CLIPBOARD:
						// Lines end with LF or, in Windows text, CRLF; either end is taken off
						// whole, so no '\r' stays on the last field.
						TableLines = ImportData.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
						break;
					case OMR_ETIPDef.IMPORT_FILE_TYPE.GLOBAL_VARS_CSV_FILE:
						// Uses the same tab separation as the pasted text, whatever the file's
						// extension.
						TableLines = File.ReadAllLines(ImportData);
						break;
					default:
						return -1;
				}

				if (TableLines.Length < 2)
				{
					return -1;
				}

				// Quotes are removed from header names. Column names must be unique in a
				// DataTable, so a repeated header throws and gives -1.
				string[] ColumnHeaders = TableLines[0].Split('\t');

				if (ColumnHeaders.Length < OMR_ETIP_STRUCTURE_CSV_MIN_COLUMNS || ColumnHeaders.Length > 64)
				{
					return -1;
				}

				foreach(string header in ColumnHeaders)
				{
					table.Columns.Add(header.Replace("\"", string.Empty));
				}

				for (int row = 1; row < TableLines.Length; row++)
				{
					// Quotes are removed before splitting, so a quoted field cannot hold a tab.
					TableLines[row] = TableLines[row].Replace("\"", string.Empty);

					string[] columns = TableLines[row].Split('\t');
			
					// Rows with fewer cells than the header are still added, and DataRow fills the
					// missing cells with DBNull.
					if (columns.Length >= OMR_ETIP_STRUCTURE_CSV_MIN_COLUMNS && columns.Length <= ColumnHeaders.Length)
					{
						table.Rows.Add(columns);
					}

				}
			}
			catch
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Each row whose name has a dot starts a structure. That row is rewritten to hold the part
		/// before the first dot as its name and the new structure type as its data type. Later rows
		/// of the same structure are removed by ExtractStructureData.
		/// </summary>
		private void SearchAndExtractStructureData()
		{
			// Rows.Count is read again on each pass because rows after i are removed. Row i itself
			// is never removed, so the index stays valid.
			for(int i=0;i<_GlobalVariablesTable.Rows.Count;i++)
			{
				DataRow row = _GlobalVariablesTable.Rows[i];

				string strTagName = row.ItemArray[_VariableNameIndex].ToString();

				int index = strTagName.IndexOf('.');

				if (index != -1)
				{
					strTagName			= strTagName.Substring(0, index);

					// ItemArray returns a copy, so the edited array must be assigned back for the
					// row to change.
					object[] newArray	= row.ItemArray;

					newArray[_DataTypeIndex] = ExtractStructureData(ref strTagName, i);

					newArray[_VariableNameIndex] = strTagName;

					row.ItemArray = newArray;
				}
			}
		}

		/// <summary>
		/// Given row StartRow named S.a, collects S.a and every later row named S.something as
		/// members with the S. prefix removed, and removes those later rows from the table. Returns
		/// the structure type name, with a bounds suffix when S is an array element.
		/// </summary>
		private string ExtractStructureData(ref string strTagName, int StartRow)
		{
			// Work is done on a copy so indexes stay fixed while rows are removed from the
			// original. Member rows come from the copy, so renaming them leaves the original
			// untouched.
			DataTable Temp_GlobalVariablesTable = _GlobalVariablesTable.Copy();

			ArrayList MemberRows		= new ArrayList();
			DataRow nextVariableRow		= Temp_GlobalVariablesTable.Rows[StartRow];
			string varName				= nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(strTagName.Length + 1);
			object[] array				= nextVariableRow.ItemArray;
			array[_VariableNameIndex]	= varName;
			nextVariableRow.ItemArray	= array;
			
			MemberRows.Add(nextVariableRow);

			int counter = 0;

			for(int r=StartRow + 1; r<Temp_GlobalVariablesTable.Rows.Count; r++)
			{
				nextVariableRow = Temp_GlobalVariablesTable.Rows[r];

				// The character after the prefix must be '.', so a prefix S does not match S2.a.
				if(nextVariableRow.ItemArray[_VariableNameIndex].ToString().Length > strTagName.Length
					&& nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(0, strTagName.Length) == strTagName
					&& nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(strTagName.Length)[0] == '.')
				{
					varName							= nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(strTagName.Length + 1);
					object[] newArray				= nextVariableRow.ItemArray;
					newArray[_VariableNameIndex]	= varName;

					nextVariableRow.ItemArray		= newArray;
					
					MemberRows.Add(nextVariableRow);
					// Each earlier removal shifts later rows up by one, so copy index r maps to r
					// - counter in the original.
					_GlobalVariablesTable.Rows.RemoveAt(r - counter);
					counter++;
				}
			}
			
			bool bArray = false;

			string strTagArrayDims = string.Empty;

			int FirstArrayBracket = strTagName.IndexOf('[');
			int SecondArrayBracket = strTagName.IndexOf(']');

			// For A[0].x, A[0].y, A[1].x and A[1].y, only the A[0] rows define the members. Rows
			// of other elements just widen the bounds and are removed.
			if (FirstArrayBracket != -1 && SecondArrayBracket != -1)
			{
				counter = 0;

				bArray = true;

				string strMinArrayElement	= strTagName.Substring(FirstArrayBracket + 1, SecondArrayBracket - (FirstArrayBracket + 1));
				string strMaxArrayElement	= strMinArrayElement;
				string strCurArrayElement	= strMaxArrayElement;

				string arrayVarName			= strTagName.Substring(0, FirstArrayBracket + 1);

				// A fresh copy is taken because the member scan above already removed rows from
				// the original.
				Temp_GlobalVariablesTable		= _GlobalVariablesTable.Copy();
				for(int r=StartRow + 1; r<Temp_GlobalVariablesTable.Rows.Count; r++)
				{
					nextVariableRow = Temp_GlobalVariablesTable.Rows[r];

					if(nextVariableRow.ItemArray[_VariableNameIndex].ToString().Length >= arrayVarName.Length 
						&& nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(0, arrayVarName.Length) == arrayVarName)
					{
						strCurArrayElement = nextVariableRow.ItemArray[_VariableNameIndex].ToString().Substring(arrayVarName.Length);

						SecondArrayBracket = strCurArrayElement.IndexOf(']');
						// For A[1].x, the text after "A[" is "1].x", which is cut at ']' to give
						// "1".
						strCurArrayElement = strCurArrayElement.Substring(0, SecondArrayBracket);

						strMaxArrayElement = CompareArrayElements(strCurArrayElement, strMaxArrayElement, false);
						strMinArrayElement = CompareArrayElements(strCurArrayElement, strMinArrayElement, true);

						_GlobalVariablesTable.Rows.RemoveAt(r - counter);
						counter++;
					}				
				}
				// With elements 0 and 1 this gives "[0..1]", and the caller's row becomes name A
				// with type STRUCT__1[0..1], for example.
				strTagArrayDims = "[" + strMinArrayElement + ".." + strMaxArrayElement + "]";
				strTagName = strTagName.Substring(0, FirstArrayBracket);
			}
		
			string ReturnDataTypeName = AddStructure(MemberRows);

			if (bArray == true)
			{
				ReturnDataTypeName += strTagArrayDims;
			}

			return ReturnDataTypeName;
		}

		/// <summary>
		/// Builds a structure type from member rows whose names are relative to it. A nested dotted
		/// group is turned into its own structure by recursion. Returns the name of an equal
		/// existing structure, or of the new one after registering it.
		/// </summary>
		private string AddStructure(ArrayList MemberRows)
		{
			TagDataType oNewDataType = _TagFile.NewTagDataTypeHelper();
			oNewDataType.Type = (uint)TagDataType.TypeID.ExtendedStructure;

			StructureInfo oStructureInfo = oNewDataType.CreateSubInfo(TagDataType.TypeID.ExtendedStructure) as StructureInfo;

			oStructureInfo.AdditionalInfo = 0;

			ArrayList MemberList = new ArrayList();

			for(int i=0;i<MemberRows.Count;i++)
			{
				DataRow MemberRow = (DataRow)MemberRows[i];

				TagInfo oTagInfo = _TagFile.NewTagInfoHelper();

				oTagInfo.Name = MemberRow[_VariableNameIndex].ToString();
				oTagInfo.Type = GetDataType(MemberRow[_DataTypeIndex].ToString());

				// Nested groups must be contiguous: the loop below collects only rows that
				// directly follow with the same prefix.
				int dotIndex = oTagInfo.Name.IndexOf('.');

				if (dotIndex != -1)
				{
					string varName						= oTagInfo.Name.Substring(0, dotIndex);

					ArrayList arrStructureMemberRows	= new ArrayList();

					string varNameCheck					= MemberRow.ItemArray[_VariableNameIndex].ToString();

					while(varNameCheck.Length > varName.Length 
						&& varNameCheck.Substring(0, varName.Length) == varName
						&& varNameCheck.Substring(varName.Length)[0] == '.')
					{
						object[] oNewArray				= MemberRow.ItemArray;
						oNewArray[_VariableNameIndex]	= varNameCheck.Substring(varName.Length + 1);

						MemberRow.ItemArray				= oNewArray;
				
						arrStructureMemberRows.Add(MemberRow);

						// Stops at the end of the list; otherwise it moves on to the next row to
						// test the prefix.
						if (i + arrStructureMemberRows.Count >= MemberRows.Count)
						{
							break;
						}
						else
						{
							MemberRow = (DataRow)MemberRows[i + arrStructureMemberRows.Count];
							varNameCheck = MemberRow.ItemArray[_VariableNameIndex].ToString();
						}
					}
					
					bool bArray					= false;
					string strTagArrayDims		= string.Empty;

					int iIndexOpenBracket		= varName.IndexOf('[');
					int iIndexCloseBracket		= varName.IndexOf(']');
					int iNumOfArrayRows			= 0;

					// For c[0].x, c[0].y, c[1].x and c[1].y, the group holds the two c[0] rows.
					// The scan below counts the two c[1] rows and yields "[0..1]".
					if (iIndexOpenBracket != -1 && iIndexCloseBracket != -1)
					{
						bArray = true;
					
						string strMinArrayIndex	= varName.Substring(iIndexOpenBracket + 1, iIndexCloseBracket - (iIndexOpenBracket + 1));
						string strMaxArrayIndex	= strMinArrayIndex;
						string strCurArrayIndex	= strMaxArrayIndex;

						string arrayVarName			= varName.Substring(0, iIndexOpenBracket + 1);

						// Element rows that end the group leave no row after them to scan.
						varNameCheck				= string.Empty;
						if (i + arrStructureMemberRows.Count < MemberRows.Count)
						{
							MemberRow				= (DataRow)MemberRows[i + arrStructureMemberRows.Count];
							varNameCheck			= MemberRow.ItemArray[_VariableNameIndex].ToString();
						}

						// Every following row starting with "c[" counts as another element, and
						// iNumOfArrayRows tells the outer loop to skip it.
						while(varNameCheck.Length >= arrayVarName.Length 
							&& varNameCheck.Substring(0, arrayVarName.Length) == arrayVarName)
						{
							strCurArrayIndex = MemberRow.ItemArray[_VariableNameIndex].ToString().Substring(arrayVarName.Length);

							iIndexCloseBracket = strCurArrayIndex.IndexOf(']');
							strCurArrayIndex = strCurArrayIndex.Substring(0, iIndexCloseBracket);

							strMaxArrayIndex = CompareArrayElements(strCurArrayIndex, strMaxArrayIndex, false);
							strMinArrayIndex = CompareArrayElements(strCurArrayIndex, strMinArrayIndex, true);

							iNumOfArrayRows++;

							if (i + arrStructureMemberRows.Count + iNumOfArrayRows >= MemberRows.Count)
							{
								break;
							}
							else
							{
								MemberRow			= (DataRow)MemberRows[i + arrStructureMemberRows.Count + iNumOfArrayRows];
								varNameCheck		= MemberRow.ItemArray[_VariableNameIndex].ToString();
							}
						}

						strTagArrayDims = "[" + strMinArrayIndex + ".." + strMaxArrayIndex + "]";
					}

					string strDataTypeName = AddStructure(arrStructureMemberRows);

					if (bArray)
					{
						strDataTypeName += strTagArrayDims;
						varName = varName.Substring(0, iIndexOpenBracket);
					}

					// The group's first row carries the nested type name, which the TypeName code
					// below reads. The for loop's own i++ completes the skip past the group and
					// element rows.
					MemberRow				= (DataRow)MemberRows[i];
					i += (arrStructureMemberRows.Count - 1) + iNumOfArrayRows;

					object[] oNewRowArray	= MemberRow.ItemArray;
					oNewRowArray[_DataTypeIndex] = strDataTypeName;
					MemberRow.ItemArray		= oNewRowArray;

					oTagInfo.Name			= varName;
					oTagInfo.Type			= GetDataType(strDataTypeName);
				}

				// Array members take the generated ARRAY name that GetDataTypeArray registered,
				// and string members take the parenthesised name, as in GetAnalyzeData.
				if (oTagInfo.Type == (uint)TagDataType.TypeID.Array1)
				{
					string[] strings = SplitArrayString(MemberRow[_DataTypeIndex].ToString());

					if (strings != null && strings.Length >= 3)
					{
						oTagInfo.TypeName = strings[0];
					}
					else
					{
						oTagInfo.TypeName = MemberRow[_DataTypeIndex].ToString();
					}
				}
				else if (oTagInfo.Type == (uint)TagDataType.TypeID.String)
				{
					oTagInfo.TypeName = MemberRow[_DataTypeIndex].ToString().Replace('[', '(');
					oTagInfo.TypeName = oTagInfo.TypeName.Replace(']', ')');
				}
				else
				{
					oTagInfo.TypeName = MemberRow[_DataTypeIndex].ToString();
				}


				MemberList.Add(oTagInfo);
			}

			string strExistingStructureName;

			// Reusing a match means no new type, no counter step and no dialog.
			if ((strExistingStructureName = SearchForExistingStructure(MemberList)) != null)
			{
				return strExistingStructureName;
			}

			oStructureInfo.MemberList = MemberList;
			oNewDataType.SubInfo = oStructureInfo;

			_ImportedStructuresCount++;
			// The counter counts every structure made here, so the default names stay distinct
			// even when the user renames them.
			oNewDataType.Name = "STRUCT__" + _ImportedStructuresCount.ToString();

			if (!_bAutoNameStructure)
			{
				// The dialog is modal, so the name and check box are read only after it closes.
				OMR_ETIP_StructureConfirm oStructureDialog = new OMR_ETIP_StructureConfirm(MemberList, _ImportDataTypeList, oNewDataType.Name);
				
				oStructureDialog.ShowDialog();
				oNewDataType.Name = oStructureDialog.tbStructureName.Text;
				_bAutoNameStructure	= oStructureDialog.cbAutoAssignName.Checked;
				oStructureDialog.Dispose();
			}

			// Hashtable assignment replaces an earlier type with the same name.
			_ImportDataTypeList[oNewDataType.Name] = oNewDataType;

			return oNewDataType.Name;
		}

		/// <summary>
		/// Compares indices such as "2" or "1,3" as numbers, with the last comma part most
		/// significant, and returns the lower or the higher. For "10" and "2" the higher is "10",
		/// not the string order. Equal values return SecondElement for lower and FirstElement for
		/// higher.
		/// </summary>
		private string CompareArrayElements(string FirstElement, string SecondElement, bool bReturnLowerElement)
		{
			if (FirstElement == null && SecondElement == null)
			{
				return null;
			}
			if (FirstElement == null)
			{
				return SecondElement;
			}
			if (SecondElement == null)
			{
				return FirstElement;
			}
			
			bool bFirstElementGreater = true;

			try
			{
				string[] FirstElementStrings = FirstElement.Split(',');
				string[] SecondElementStrings = SecondElement.Split(',');

				ushort[] FirstElementValues = new ushort[3];

				ushort[] SecondElementValues = new ushort[3];

				for(int i=0;i<FirstElementStrings.Length;i++)
				{
					FirstElementValues[i] = ushort.Parse(FirstElementStrings[i]);
				}

				for(int i=0;i<SecondElementStrings.Length;i++)
				{
					SecondElementValues[i] = ushort.Parse(SecondElementStrings[i]);
				}

				// Different part counts return null, and the caller's next comparison against null
				// returns the other value.
				if (FirstElementStrings.Length != SecondElementStrings.Length || FirstElementStrings.Length < 1 || FirstElementStrings.Length > 3)
				{
					return null;
				}

				switch (FirstElementStrings.Length)
				{
					case 3:
						if (FirstElementValues[2] > SecondElementValues[2])
						{
							bFirstElementGreater = true;
						}
						else if (FirstElementValues[2] < SecondElementValues[2])
						{
							bFirstElementGreater = false;
						}
						else
						{
							goto case 2;							
						}
						break;
					case 2:
						if (FirstElementValues[1] > SecondElementValues[1])
						{
							bFirstElementGreater = true;
						}
						else if (FirstElementValues[1] < SecondElementValues[1])
						{
							bFirstElementGreater = false;
						}
						else
						{
							goto case 1;							
						}
						break;
					case 1:
						if (FirstElementValues[0] > SecondElementValues[0])
						{
							bFirstElementGreater = true;
						}
						else if (FirstElementValues[0] < SecondElementValues[0])
						{
							bFirstElementGreater = false;
						}
						break;
				}
			}
			catch
			{
				// A part that is not a ushort, or a fourth part, throws here and the first element
				// is taken as greater.
				bFirstElementGreater = true;
			}

			if (bReturnLowerElement)
			{
				if (!bFirstElementGreater)
				{
					return FirstElement;
				}
				return SecondElement;
			}
			if (!bFirstElementGreater)
			{
				return SecondElement;
			}
			return FirstElement;
		}

		/// <summary>
		/// Two structures match when their member names and type names are equal in the same order.
		/// The tag file's types are searched before the imported ones, and the first match's name
		/// is returned.
		/// </summary>
		private string SearchForExistingStructure(ArrayList NewMemberList)
		{
			bool bEqual = false;

			for (int j=0;j<_TagFile.DataTypes.Count;j++)
			{
				TagDataType oDataType = (TagDataType)_TagFile.DataTypes[j];

				if (oDataType.Type == (uint)TagDataType.TypeID.ExtendedStructure)
				{
					if (oDataType.MemberList != null && oDataType.MemberList.Count == NewMemberList.Count)
					{
						bEqual = true;

						for (int k=0;k<oDataType.MemberList.Count;k++)
						{
							TagInfo oldTagInfo = (TagInfo)oDataType.MemberList[k];
							TagInfo newTagInfo = (TagInfo)NewMemberList[k];
							
							if (oldTagInfo.Name != newTagInfo.Name || oldTagInfo.TypeName != newTagInfo.TypeName)
							{
								bEqual = false;
								break;
							}
						}
					}

					if (bEqual)
					{
						return oDataType.Name;
					}
				}
			}

			// The second pass covers structures created earlier in this same import.
			foreach(TagDataType oDataType in _ImportDataTypeList.Values)
			{
				if (oDataType.Type == (uint)TagDataType.TypeID.ExtendedStructure)
				{
					if (oDataType.MemberList != null && oDataType.MemberList.Count == NewMemberList.Count)
					{
						bEqual = true;

						for (int k=0;k<oDataType.MemberList.Count;k++)
						{
							TagInfo oldTagInfo = (TagInfo)oDataType.MemberList[k];
							TagInfo newTagInfo = (TagInfo)NewMemberList[k];
							
							if (oldTagInfo.Name != newTagInfo.Name || oldTagInfo.TypeName != newTagInfo.TypeName)
							{
								bEqual = false;
								break;
							}
						}

						if (bEqual)
						{
							return oDataType.Name;
						}
					}
				}
			}

			return null;
		}

		#endregion
	}
}
