// Stand-in for the editor SDK's tag-data model (namespace EditDriver.TagData and EditDriver.Def): the
// tag file with the basic types, data types with their array/structure/sub-range infos, tags, the
// driver's tag data, the import log and the SDK strings, as far as OMR_ETIP's TagDataEnhanced folder
// calls, overrides or reads them. The driver factories on IDriverProperty/DriverProperty are here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial interface IDriverProperty
	{
		TagData.DriverTagData NewDriverTagDataHelper();
		TagData.TagFile NewTagFileHelper();
	}

	public partial class DriverProperty
	{
		/// <summary>The driver's tag data; null for a driver that keeps none.</summary>
		public virtual TagData.DriverTagData NewDriverTagDataHelper()
		{
			return null;
		}

		/// <summary>A new, empty tag file made by the driver's tag data; null without tag data.</summary>
		public virtual TagData.TagFile NewTagFileHelper()
		{
			TagData.DriverTagData dtd = NewDriverTagDataHelper();
			return dtd == null ? null : dtd.NewTagFileHelper();
		}
	}
}

namespace BradeVel.BaseClasses.EditDriver.Def
{
	/// <summary>Ids of the basic types; TagDataType.TypeID gives them the same numbers.</summary>
	public enum TypeID : uint
	{
		Unknown = 0, BOOL, BYTE, SINT, USINT, WORD, INT, UINT, DWORD, DINT, UDINT, REAL, LREAL, STR, WSTR, USERDEF
	}
}

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	using TypeID = BradeVel.BaseClasses.EditDriver.Def.TypeID;

	public class TagInfo
	{
		public string Name { get; set; }
		public string TypeName { get; set; }
		public uint Type { get; set; }
		public string Comment { get; set; }
		/// <summary>Set by SetCommentFlag: the comment was given (even empty) and replaces a stored one.</summary>
		public bool IsCommentSet { get; private set; }

		public void SetCommentFlag()
		{
			IsCommentSet = true;
		}
	}

	public class BaseSubDataType
	{
		private readonly bool _UseUnicode;

		public BaseSubDataType(bool UseUnicode)
		{
			_UseUnicode = UseUnicode;
		}

		public bool IsUseUnicodeString { get { return _UseUnicode; } }
		/// <summary>Element type of an array (its id and name).</summary>
		public uint BaseType { get; set; }
		public string BaseTypeName { get; set; }

		/// <summary>0, or the TagDef.TagErrorId of the first fault (error_member: the member at fault).</summary>
		public virtual uint IsValid(out TagInfo error_member)
		{
			error_member = null;
			return (uint)TagDef.TagErrorId.TAG_NO_ERROR;
		}
	}

	public class ArrayInfo : BaseSubDataType
	{
		public struct DimensionInfo
		{
			public int LowerBound { get; set; }
			public int UpperBound { get; set; }
		}

		private readonly ArrayList _Dimensions = new ArrayList();

		public ArrayInfo(bool UseUnicode) : base(UseUnicode)
		{
		}

		/// <summary>The dimensions (DimensionInfo), outermost first.</summary>
		public IList DimensionList { get { return _Dimensions; } }

		protected virtual bool ChkDimInfoBound(ArrayInfo.DimensionInfo dinfo)
		{
			return dinfo.LowerBound <= dinfo.UpperBound;
		}

		public override uint IsValid(out TagInfo error_member)
		{
			error_member = null;
			if (BaseType == (uint)TagDataType.TypeID.Unknown)
			{
				return (uint)TagDef.TagErrorId.UNKNOWN_DATATYPE;
			}
			if (_Dimensions.Count < 1)
			{
				return (uint)TagDef.TagErrorId.INVALID_ARRAY;
			}
			foreach (DimensionInfo dim in _Dimensions)
			{
				if (!ChkDimInfoBound(dim))
				{
					return (uint)TagDef.TagErrorId.INVALID_ARRAY;
				}
			}
			return (uint)TagDef.TagErrorId.TAG_NO_ERROR;
		}
	}

	public class StructureInfo : BaseSubDataType
	{
		public StructureInfo(bool UseUnicode) : base(UseUnicode)
		{
			MemberList = new ArrayList();
		}

		/// <summary>The members (TagInfo), in order.</summary>
		public ArrayList MemberList { get; set; }
		public ushort AdditionalInfo { get; set; }

		public override uint IsValid(out TagInfo error_member)
		{
			error_member = null;
			return MemberList.Count < 1 ? (uint)TagDef.TagErrorId.INVALID_STRUCTURE : (uint)TagDef.TagErrorId.TAG_NO_ERROR;
		}
	}

	public class SubRangeInfo : BaseSubDataType
	{
		public SubRangeInfo(bool UseUnicode) : base(UseUnicode)
		{
		}

		/// <summary>The integer types may be the base of a sub-range.</summary>
		public virtual bool IsSupportSubrangeBaseDataType(TypeID id)
		{
			return id >= TypeID.BYTE && id <= TypeID.UDINT;
		}

		/// <summary>The inclusive value range of a supported base type; false and 0..0 otherwise.</summary>
		public virtual bool GetRange(TypeID id, out decimal MinLowRange, out decimal MaxHighRange)
		{
			MinLowRange = 0;
			MaxHighRange = 0;
			if (!IsSupportSubrangeBaseDataType(id))
			{
				return false;
			}
			switch (id)
			{
				case TypeID.SINT: MinLowRange = sbyte.MinValue; MaxHighRange = sbyte.MaxValue; break;
				case TypeID.INT: MinLowRange = short.MinValue; MaxHighRange = short.MaxValue; break;
				case TypeID.DINT: MinLowRange = int.MinValue; MaxHighRange = int.MaxValue; break;
				case TypeID.BYTE: case TypeID.USINT: MaxHighRange = byte.MaxValue; break;
				case TypeID.WORD: case TypeID.UINT: MaxHighRange = ushort.MaxValue; break;
				default: MaxHighRange = uint.MaxValue; break;
			}
			return true;
		}
	}

	public class TagDataType
	{
		/// <summary>Basic type ids are those of Def.TypeID; the names of the basic ones are their names.</summary>
		public enum TypeID : uint
		{
			Unknown = 0, BOOL, BYTE, SINT, USINT, WORD, INT, UINT, DWORD, DINT, UDINT, REAL, LREAL, String,
			TIME_OF_DAY = 20, DATE_AND_TIME, Array1 = 30, ExtendedStructure, SubRange
		}

		private static readonly TypeID[] s_BasicIds = {
			TypeID.BOOL, TypeID.BYTE, TypeID.SINT, TypeID.USINT, TypeID.WORD, TypeID.INT, TypeID.UINT, TypeID.DWORD,
			TypeID.DINT, TypeID.UDINT, TypeID.REAL, TypeID.LREAL, TypeID.TIME_OF_DAY, TypeID.DATE_AND_TIME };
		private static readonly string[] s_UserDefinedBases = { "ARRAY", "STRUCT", "STRING", "ENUM", "POINTER", "SUBRANGE" };
		private readonly bool _UseUnicode;

		public TagDataType(bool UseUnicode)
		{
			_UseUnicode = UseUnicode;
		}

		public bool IsUseUnicodeString { get { return _UseUnicode; } }
		public string Name { get; set; }
		public uint Type { get; set; }
		/// <summary>Size in bits (a string: its length × 8).</summary>
		public uint DataSize { get; set; }
		public BaseSubDataType SubInfo { get; set; }

		/// <summary>The members of a structure; null for any other type.</summary>
		public IList MemberList
		{
			get
			{
				StructureInfo info = SubInfo as StructureInfo;
				return info == null ? null : info.MemberList;
			}
		}

		/// <summary>The basic type names the driver supports.</summary>
		public string[] BasicDataTypeNames
		{
			get { return s_BasicIds.Select(id => id.ToString()).Where(IsSupportBasicDataType).ToArray(); }
		}

		/// <summary>The kinds of user-defined type the driver supports.</summary>
		public string[] UserDefinedBaseNames
		{
			get { return s_UserDefinedBases.Where(IsSupportUserDefinedBasementDataType).ToArray(); }
		}

		public static string GetBaseDataTypeName(TagDataType.TypeID id)
		{
			return Array.IndexOf(s_BasicIds, id) < 0 ? null : id.ToString();
		}

		public virtual uint GetMaxDataSize4String()
		{
			return 255;
		}

		public virtual bool IsValidName(string strName, int MaxNameLength)
		{
			return strName != null && strName.Length <= MaxNameLength
				&& System.Text.RegularExpressions.Regex.IsMatch(strName, "^[A-Za-z_][A-Za-z0-9_]*$");
		}

		protected virtual bool IsSupportBasicDataType(string typename)
		{
			return true;
		}

		protected virtual bool IsSupportUserDefinedBasementDataType(string typename)
		{
			return true;
		}

		protected virtual BaseSubDataType NewSubRangeInfoHelper()
		{
			return new SubRangeInfo(_UseUnicode);
		}

		protected virtual BaseSubDataType NewStructureInfoHelper()
		{
			return new StructureInfo(_UseUnicode);
		}

		protected virtual BaseSubDataType NewArrayInfoHelper()
		{
			return new ArrayInfo(_UseUnicode);
		}

		protected virtual TagDataType NewTagDataTypeHelper()
		{
			return new TagDataType(_UseUnicode);
		}

		/// <summary>A new sub-info for an array, structure or sub-range; null for other kinds.</summary>
		public BaseSubDataType CreateSubInfo(TagDataType.TypeID id)
		{
			switch (id)
			{
				case TypeID.Array1: return NewArrayInfoHelper();
				case TypeID.ExtendedStructure: return NewStructureInfoHelper();
				case TypeID.SubRange: return NewSubRangeInfoHelper();
			}
			return null;
		}

		/// <summary>A type of the same class and contents, to edit apart from this one.</summary>
		public TagDataType Copy()
		{
			TagDataType copy = NewTagDataTypeHelper();
			copy.Name = Name;
			copy.Type = Type;
			copy.DataSize = DataSize;
			copy.SubInfo = SubInfo;
			return copy;
		}

		/// <summary>0, or the TagDef.TagErrorId of the first fault: name, string length, then the sub-info's own check.</summary>
		public uint IsValid(out TagInfo error_member)
		{
			error_member = null;
			if (!IsValidName(Name, TagDef.MAX_NAME_LENGTH))
			{
				return (uint)TagDef.TagErrorId.INVALID_NAME;
			}
			if (Type == (uint)TypeID.String && (DataSize < 8 || DataSize / 8 > GetMaxDataSize4String()))
			{
				return (uint)TagDef.TagErrorId.INVALID_STRING_LENGTH;
			}
			return SubInfo == null ? (uint)TagDef.TagErrorId.TAG_NO_ERROR : SubInfo.IsValid(out error_member);
		}
	}

	public class TagFile
	{
		private readonly bool _UseUnicode;
		private TagDataType _Rules;

		public TagFile(bool UseUnicode)
		{
			_UseUnicode = UseUnicode;
			DataTypes = new ArrayList();
			Tags = new ArrayList();
		}

		public bool IsUseUnicodeString { get { return _UseUnicode; } }
		public IDriverAPIs DriverAPIs { get; set; }
		public DriverTagData Parent { get; set; }
		/// <summary>The user-defined data types (TagDataType).</summary>
		public ArrayList DataTypes { get; private set; }
		/// <summary>The tags (TagInfo).</summary>
		public ArrayList Tags { get; private set; }

		public virtual bool IsSuportScopeInfo { get { return true; } }

		public virtual TagDataType NewTagDataTypeHelper()
		{
			return new TagDataType(_UseUnicode);
		}

		public virtual TagInfo NewTagInfoHelper()
		{
			return new TagInfo();
		}

		/// <summary>A type of the driver's class, asked for the driver's type rules.</summary>
		private TagDataType Rules
		{
			get { return _Rules ?? (_Rules = NewTagDataTypeHelper()); }
		}

		public string[] UserDefinedBaseNames { get { return Rules.UserDefinedBaseNames; } }
		public uint MaxStringLength { get { return Rules.GetMaxDataSize4String(); } }

		/// <summary>The supported basic type names, then the names of the file's own types.</summary>
		public string[] DataTypeNames
		{
			get { return Rules.BasicDataTypeNames.Concat(DataTypes.Cast<TagDataType>().Select(t => t.Name)).ToArray(); }
		}

		/// <summary>The id of a supported basic type, the Type of a file type, or Unknown (0).</summary>
		public uint GetDataTypeNo(string name)
		{
			if (Array.IndexOf(Rules.BasicDataTypeNames, name) >= 0)
			{
				return (uint)(TagDataType.TypeID)Enum.Parse(typeof(TagDataType.TypeID), name);
			}
			TagDataType type = GetDataType(name);
			return type == null ? (uint)TagDataType.TypeID.Unknown : type.Type;
		}

		/// <summary>The name of a supported basic type id; null for any other id.</summary>
		public string GetDataTypeName(uint typeNo)
		{
			string name = TagDataType.GetBaseDataTypeName((TagDataType.TypeID)typeNo);
			return Array.IndexOf(Rules.BasicDataTypeNames, name) < 0 ? null : name;
		}

		public TagDataType GetDataType(string name)
		{
			return DataTypes.Cast<TagDataType>().FirstOrDefault(t => t.Name == name);
		}

		public TagInfo GetTag(string name)
		{
			return Tags.Cast<TagInfo>().FirstOrDefault(t => t.Name == name);
		}

		/// <summary>Adds the type, or replaces the one of the same name.</summary>
		public void SetDataType(TagDataType type)
		{
			int index = DataTypes.IndexOf(GetDataType(type.Name));
			if (index < 0) DataTypes.Add(type); else DataTypes[index] = type;
		}

		/// <summary>Adds the tag, or replaces the one of the same name (keeping its comment unless the new tag sets one).</summary>
		public void SetTag(TagInfo tag)
		{
			TagInfo old = GetTag(tag.Name);
			if (old == null)
			{
				Tags.Add(tag);
				return;
			}
			if (!tag.IsCommentSet)
			{
				tag.Comment = old.Comment;
			}
			Tags[Tags.IndexOf(old)] = tag;
		}
	}

	public class DriverTagData
	{
		protected bool _UseUnicode;

		/// <summary>MyPlcCode: the driver's PLC code; UseUnicode: whether names may hold Unicode.</summary>
		public DriverTagData(uint MyPlcCode, bool UseUnicode, IDriverProperty dp)
		{
			_UseUnicode = UseUnicode;
		}

		public virtual TagFile NewTagFileHelper()
		{
			return new TagFile(_UseUnicode);
		}
	}

	public static class TagDef
	{
		public const int MAX_NAME_LENGTH = 255;

		public enum TagErrorId : uint
		{
			TAG_NO_ERROR = 0, INVALID_NAME, OVERLAPPING_NAME, UNKNOWN_DATATYPE, INVALID_STRUCTURE, INVALID_MEMBER_NAME,
			OVERLAPPING_MEMBER_NAME, INVALID_ARRAY, INVALID_STRING_LENGTH, INVALID_ADDITIONAL_INFO
		}

		private static readonly ResourceManager s_Strings = new ResourceManager(typeof(TagDef));

		/// <summary>An SDK string; null for an unknown key.</summary>
		public static string GetString(string key)
		{
			return s_Strings.GetString(key);
		}

		public static string GetErrorMessage(uint errorId)
		{
			return GetString("ERR_" + (TagErrorId)errorId);
		}

		/// <summary>The import's fatal error code for an exception: its HRESULT, never 0.</summary>
		public static int GetErrorCodeFromErrorException(Exception e)
		{
			return e.HResult != 0 ? e.HResult : -1;
		}
	}

	public class LogList
	{
		public enum LogKind { Success, Error }

		public LogList()
		{
			Lines = new List<string>();
		}

		public int SuccessCount { get; set; }
		public int ErrorCount { get; set; }
		public List<string> Lines { get; private set; }
	}

	public class ImportLog
	{
		public enum WorkKind { Import, ANALYZING }
		public enum DataKind { Tag, DataType }

		private readonly LogList[] _Lists = { new LogList(), new LogList() };
		private readonly WorkKind _Kind;
		private readonly string _Path;

		public ImportLog(ImportLog.WorkKind kind, string path)
		{
			_Kind = kind;
			_Path = path;
		}

		/// <summary>0 when the work went through; otherwise the reason it stopped.</summary>
		public int FatalError { get; set; }

		public LogList this[ImportLog.DataKind kind]
		{
			get { return _Lists[(int)kind]; }
		}

		public void AddLog(ImportLog.DataKind dataKind, LogList.LogKind logKind, string name, string message)
		{
			this[dataKind].Lines.Add(logKind + "\t" + name + "\t" + message);
		}

		public void AddLogWithResource(ImportLog.DataKind dataKind, LogList.LogKind logKind, string name, string resourceKey)
		{
			AddLog(dataKind, logKind, name, TagDef.GetString(resourceKey));
		}

		/// <summary>The log as text: what and where, the fatal error, then each kind's counts and lines.</summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine(_Kind + ": " + _Path).AppendLine("FatalError: " + FatalError);
			foreach (DataKind kind in new[] { DataKind.Tag, DataKind.DataType })
			{
				text.AppendLine(string.Format("{0}: {1} success, {2} error", kind, this[kind].SuccessCount, this[kind].ErrorCount));
				this[kind].Lines.ForEach(line => text.AppendLine(line));
			}
			return text.ToString();
		}
	}

	/// <summary>The analysis progress handed to the progress dialog (the import counts nothing into it).</summary>
	public class Counter
	{
	}

	public interface ICounterOwner
	{
		Counter Counter { get; }
	}

	public class ImportFileInfo
	{
		public ImportFileInfo(string filePath)
		{
			FilePath = filePath;
		}

		public string FilePath { get; private set; }
	}

	/// <summary>What a driver's export leaves for the import (nothing for a vendor file).</summary>
	public class ExportDriverInfo
	{
	}
}
