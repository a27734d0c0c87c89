using System;
using System.Reflection;
using System.Resources;
using System.Text;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// One tag of a tag data: its name, data type, array shape, address, comment, kind and link.
	/// </summary>
	public class TagEntry
	{
		private TagData m_TagData;			// Tag data the entry belongs to

		public string TagName { get; private set; }
		public string Address { get; private set; }
		public string Comment { get; private set; }
		public ushort ArrayCnt { get; private set; }
		public ushort ArrayDim2 { get; private set; }
		public ushort ArrayDim3 { get; private set; }
		public ushort ArrayStart1 { get; private set; }
		public ushort ArrayStart2 { get; private set; }
		public ushort ArrayStart3 { get; private set; }
		public bool StructArray { get; private set; }
		/// <summary>DATA_TYPE, or DATA_TYPE_NJ for the NJ series.</summary>
		public ushort DataType { get; private set; }
		public VAL_KIND ValKind { get; private set; }
		public CX_LINK CXLink { get; private set; }

		internal TagEntry(TagData tagData, string strTagName, ushort usDataType, ushort usArrayCnt, ushort usArrayDim2, ushort usArrayDim3,
			ushort usArrayStart1, ushort usArrayStart2, ushort usArrayStart3, bool bStructArray, string strAddress, string strComment,
			VAL_KIND eValKind, CX_LINK eCXLink)
		{
			m_TagData = tagData;
			TagName = strTagName;
			DataType = usDataType;
			ArrayCnt = usArrayCnt;
			ArrayDim2 = usArrayDim2;
			ArrayDim3 = usArrayDim3;
			ArrayStart1 = usArrayStart1;
			ArrayStart2 = usArrayStart2;
			ArrayStart3 = usArrayStart3;
			StructArray = bStructArray;
			Address = strAddress ?? String.Empty;
			Comment = strComment ?? String.Empty;
			ValKind = eValKind;
			CXLink = eCXLink;
		}

		public TagEntry(TagEntry src)
			: this(src.m_TagData, src.TagName, src.DataType, src.ArrayCnt, src.ArrayDim2, src.ArrayDim3, src.ArrayStart1,
				src.ArrayStart2, src.ArrayStart3, src.StructArray, src.Address, src.Comment, src.ValKind, src.CXLink)
		{
		}

		/// <summary>
		/// Sets the name when it is valid: a letter or '_' first, then letters, digits and '_', not a
		/// device address, and within the byte limits of its kind and link (tag-file encoding: 32
		/// when linked, 48 for a global tag; UTF-8: 48 for a network symbol).
		/// </summary>
		public TAG_STATUS SetTagName(string strName)
		{
			if (String.IsNullOrEmpty(strName))
			{
				return TAG_STATUS.UNINPUT_NAME;
			}
			if (!(Char.IsLetter(strName[0]) || strName[0] == '_'))
			{
				return TAG_STATUS.INVALID_NAME;
			}
			foreach (char c in strName)
			{
				if (!(Char.IsLetterOrDigit(c) || c == '_'))
				{
					return TAG_STATUS.INVALID_NAME;
				}
			}
			IDriverAPIs api = (m_TagData == null) ? null : m_TagData.DriverAPI;
			byte[] abDeviceItem;
			if (api != null && api.StringToDeviceItem(0, strName, out abDeviceItem, false) == 0)
			{
				return TAG_STATUS.INVALID_NAME;
			}

			ResourceManager resMgr = new ResourceManager(GetType().Namespace + ".String", Assembly.GetExecutingAssembly());
			int nFileBytes = Encoding.GetEncoding(resMgr.GetString("STR_TAG_FILE_ENCODING")).GetByteCount(strName);
			int nUTF8Bytes = Encoding.UTF8.GetByteCount(strName);
			if ((CXLink == CX_LINK.LINK && nFileBytes > 32) ||
				(ValKind == VAL_KIND.GLOBAL ? nFileBytes > 48 : nUTF8Bytes > 48))
			{
				return TAG_STATUS.NAME_OVERFLLOW;
			}

			TagName = strName;
			return TAG_STATUS.SUCCESS;
		}

		/// <summary>
		/// Key in the tag list: a public tag keeps its case ("Name:G"), any other kind is upper-cased
		/// ("NAME:N").
		/// </summary>
		public string GetEntryKeyName()
		{
			if (ValKind != VAL_KIND.PUBLIC)
			{
				return TagName.ToUpper() + ":N";
			}
			return TagName + ":G";
		}

		/// <summary>
		/// Whether a copied tag clashes with the stored tag of the same name: it does unless address,
		/// comment, link and kind agree, the type is the same or the stored one is its wider form,
		/// the copy has no more elements (nor is a scalar over an array) and the names match in case.
		/// </summary>
		public static bool IsNameConflict(TagEntry copied, TagEntry existing)
		{
			if (copied.Address != existing.Address || copied.Comment != existing.Comment ||
				copied.CXLink != existing.CXLink || copied.ValKind != existing.ValKind)
			{
				return true;
			}
			if (copied.DataType != existing.DataType &&
				!(copied.DataType == (ushort)DATA_TYPE.UINT && existing.DataType == (ushort)DATA_TYPE.UDINT) &&
				!(copied.DataType == (ushort)DATA_TYPE.INT && existing.DataType == (ushort)DATA_TYPE.DINT) &&
				!(copied.DataType == (ushort)DATA_TYPE.UINT_BCD && existing.DataType == (ushort)DATA_TYPE.UDINT_BCD) &&
				!(copied.DataType == (ushort)DATA_TYPE.WORD && existing.DataType == (ushort)DATA_TYPE.DWORD))
			{
				return true;
			}
			if (copied.ArrayCnt > existing.ArrayCnt || (copied.ArrayCnt == 0 && existing.ArrayCnt > 0))
			{
				return true;
			}
			return String.CompareOrdinal(copied.TagName, existing.TagName) != 0;
		}

		/// <summary>
		/// Completes the number of an address of the area: the word zero-padded to the area's width
		/// (CIO "..." 4, W/H/A 3, T/C 4, D/EM/E0-E18 5, TK/TKB/IR/DR 2), and in the bit group for
		/// the bit areas (CIO, W, H, A, D, EM, E) a two-digit bit after '.', ".00" when none is
		/// typed. Returns "" when the number does not fit the area.
		/// </summary>
		public static string ImputationAddress(bool bBit, string strArea, string strNumber)
		{
			int nWidth;
			bool bBitArea = true;
			switch (strArea)
			{
				case "...":
					nWidth = 4;
					break;
				case "W":
				case "H":
				case "A":
					nWidth = 3;
					break;
				case "T":
				case "C":
					nWidth = 4;
					bBitArea = false;
					break;
				case "TK":
				case "TKB":
				case "IR":
				case "DR":
					nWidth = 2;
					bBitArea = false;
					break;
				default:
					// D, EM and the banks E0 to E18
					nWidth = (strArea == "D" || (strArea != null && strArea.StartsWith("E"))) ? 5 : 0;
					break;
			}
			if (nWidth == 0 || strNumber == null)
			{
				return String.Empty;
			}
			bBitArea = bBitArea && bBit;
			string[] astrPart = strNumber.Trim().Split('.');
			int nWord, nBit = 0;
			if (astrPart.Length > (bBitArea ? 2 : 1) || !IsNumber(astrPart[0], out nWord) ||
				(astrPart.Length == 2 && (astrPart[1].Length > 2 || !IsNumber(astrPart[1], out nBit) || nBit > 15)))
			{
				return String.Empty;
			}
			string strWord = nWord.ToString(new string('0', nWidth));
			if (strWord.Length > nWidth)
			{
				return String.Empty;
			}
			return bBitArea ? strWord + "." + nBit.ToString("00") : strWord;
		}

		private static bool IsNumber(string strText, out int nValue)
		{
			nValue = 0;
			if (strText.Length == 0 || strText.Length > 9)
			{
				return false;
			}
			foreach (char c in strText)
			{
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			nValue = Int32.Parse(strText);
			return true;
		}
	}
}
