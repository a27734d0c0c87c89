using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// One tag data of the extension file: a named, numbered set of tag entries with its reference
	/// count, stored in one slot of the extension file.
	/// </summary>
	/// <remarks>
	/// Slot layout (every number big-endian): UInt16 DataNumber, UInt16 RrfCount, UInt16 series,
	/// UInt16 name length in bytes, the name (UTF-16), UInt32 entry count, then the entries as
	/// DriverAPIs.TagEntryCopy writes them.
	/// </remarks>
	public class TagData
	{
		private EXTFile			m_EXTFile;
		private PLC_SERIES		m_eSeries;
		private TagEntryList	m_TagEntryList = new TagEntryList(new UpperCompare());
		private EDIT_TYPE		m_eEditType = EDIT_TYPE.NONE;

		public TagData(ref EXTFile extFile, PLC_SERIES ePLCSeries)
		{
			m_EXTFile = extFile;
			m_eSeries = ePLCSeries;
			DataName = String.Empty;
		}

		public string		DataName	{ get; set; }
		/// <summary>Number of the tag data (0 to 15): the model's bits 8 to 11 select it.</summary>
		public ushort		DataNumber	{ get; set; }
		/// <summary>Number of references to the tag data.</summary>
		public ushort		RrfCount	{ get; set; }
		public bool			Registered	{ get; set; }
		public EDIT_TYPE	EditType	{ get { return m_eEditType; } }
		public int			EntryCount	{ get { return m_TagEntryList.Count; } }
		/// <summary>Size of the slot that Save writes [Byte].</summary>
		public uint			BlockSize	{ get { return SizeOf(); } }
		internal IDriverAPIs DriverAPI	{ get { return (m_EXTFile == null) ? null : m_EXTFile.DriverAPI; } }

		public uint SizeOf()
		{
			uint size = (uint)(12 + DataName.Length * 2);
			for (int i = 0; i < EntryCount; i++)
			{
				size += (uint)new DriverAPIs.TagEntryCopy(GetTagEntry(i)).GetByteSize();
			}
			return size;
		}

		public PLC_SERIES GetPLCSeriesFromTagDataNumber()
		{
			return m_eSeries;
		}

		public int GetTagEntryCount()
		{
			return m_TagEntryList.Count;
		}

		/// <summary>The entry in the order of registration.</summary>
		public TagEntry GetTagEntry(int index)
		{
			return (TagEntry)m_TagEntryList.GetByArrayIndex(index);
		}

		/// <summary>
		/// The entry of the name (a public tag's case must match, another kind's need not), or null.
		/// Unless bExact, the name cut at its first '.' or '[' is looked up too, so "Struct.member"
		/// finds the structure tag "Struct" and "Arr[2].member" the array tag "Arr".
		/// </summary>
		public TagEntry GetTagEntry(string strName, bool bExact)
		{
			int index = m_TagEntryList.IndexOfKey(strName + ":G");
			if (index < 0)
			{
				index = m_TagEntryList.IndexOfKey(strName.ToUpper() + ":N");
				if (index >= 0 && ((TagEntry)m_TagEntryList.GetByIndex(index)).ValKind == VAL_KIND.PUBLIC)
				{
					index = -1;
				}
			}
			if (index >= 0)
			{
				return (TagEntry)m_TagEntryList.GetByIndex(index);
			}
			int nDot = strName.IndexOfAny(new char[] { '.', '[' });
			return (bExact || nDot <= 0) ? null : GetTagEntry(strName.Substring(0, nDot), true);
		}

		/// <summary>
		/// Builds an entry of this tag data without adding it. Returns the first fault found:
		/// the kind, the link, the array dimensions, an address the driver cannot convert or the
		/// name (SetTagName).
		/// </summary>
		public TAG_STATUS CreateTagEntry(string strTagName, ushort usDataType, ushort usArrayCnt, ushort usArrayDim2, ushort usArrayDim3,
			ushort usArrayStart1, ushort usArrayStart2, ushort usArrayStart3, bool bStructArray, string strAddress, string strComment,
			VAL_KIND eValKind, CX_LINK eCXLink, out TagEntry tagEntry)
		{
			tagEntry = new TagEntry(this, null, usDataType, usArrayCnt, usArrayDim2, usArrayDim3, usArrayStart1, usArrayStart2,
				usArrayStart3, bStructArray, strAddress, strComment, eValKind, eCXLink);
			TAG_STATUS eStatus;
			byte[] abDeviceItem;
			if (eValKind > VAL_KIND.OUTPUT)
			{
				eStatus = TAG_STATUS.INVALID_VAL_KIND;
			}
			else if (eCXLink > CX_LINK.LINK)
			{
				eStatus = TAG_STATUS.INVALID_CX_LINK;
			}
			else if ((usArrayDim2 > 0 && usArrayCnt == 0) || (usArrayDim3 > 0 && usArrayDim2 == 0))
			{
				eStatus = TAG_STATUS.INVALID_ARRAY;
			}
			else if (tagEntry.Address.Length > 0 && DriverAPI != null &&
				DriverAPI.StringToDeviceItem(0, tagEntry.Address, out abDeviceItem, usDataType == (ushort)DATA_TYPE.BOOL) != 0)
			{
				eStatus = TAG_STATUS.INVALID_ADDRESS;
			}
			else
			{
				eStatus = tagEntry.SetTagName(strTagName);
			}
			if (eStatus != TAG_STATUS.SUCCESS)
			{
				tagEntry = null;
			}
			return eStatus;
		}

		/// <summary>
		/// Adds the entry unless its key exists, the tag data holds the most tags or the extension
		/// file would grow past its size; errID then carries that limit.
		/// </summary>
		public TAG_STATUS AddTagEntry(TagEntry tagEntry, out uint errID)
		{
			errID = 0;
			if (m_TagEntryList.ContainsKey(tagEntry.GetEntryKeyName()))
			{
				return TAG_STATUS.ALREADY_EXISTS;
			}
			if (m_EXTFile != null)
			{
				if (EntryCount >= m_EXTFile.MaxTagCount)
				{
					errID = m_EXTFile.MaxTagCount;
					return TAG_STATUS.COUNT_OVERFLLOW;
				}
				uint size = m_EXTFile.SizeOf() + (Registered ? 0 : SizeOf()) + (uint)new DriverAPIs.TagEntryCopy(tagEntry).GetByteSize();
				if (size > m_EXTFile.MaxEXTFileSize)
				{
					errID = m_EXTFile.MaxEXTFileSize;
					return TAG_STATUS.SIZE_OVERFLLOW;
				}
			}
			m_TagEntryList.Add(tagEntry.GetEntryKeyName(), tagEntry);
			m_eEditType = EDIT_TYPE.UPDATED;
			return TAG_STATUS.SUCCESS;
		}

		public void DisplayMessageBox(string strCaption, string strName, TAG_STATUS eStatus, uint errID)
		{
			ResourceManager resMgr = new ResourceManager(GetType().Namespace + ".String", Assembly.GetExecutingAssembly());
			string strMsg;
			switch (eStatus)
			{
				case TAG_STATUS.COUNT_OVERFLLOW:
					strMsg = String.Format(resMgr.GetString("MSG_TAG_ENTRY_COUNT_OVERFLLOW"), errID);
					break;
				case TAG_STATUS.SIZE_OVERFLLOW:
					strMsg = String.Format(resMgr.GetString("MSG_TAG_ENTRY_SIZE_OVERFLLOW"), errID);
					break;
				case TAG_STATUS.ALREADY_EXISTS:
					strMsg = String.Format(resMgr.GetString("MSG_TAG_ENTRY_ALREADY_EXISTS"), strName);
					break;
				default:
					strMsg = String.Format(resMgr.GetString("MSG_TAG_ENTRY_ERROR"), strName, eStatus);
					break;
			}
			MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Reads what Save wrote. A block too short for the header (the {0} of an emptied slot)
		/// leaves the tag data without entries.
		/// </summary>
		public void Load(ref byte[] data)
		{
			m_TagEntryList.Clear();
			if (data == null || data.Length < 12)
			{
				return;
			}
			DataNumber = (ushort)GetNumber(data, 0, 2);
			RrfCount = (ushort)GetNumber(data, 2, 2);
			m_eSeries = (PLC_SERIES)GetNumber(data, 4, 2);
			int nNameLength = (int)GetNumber(data, 6, 2);
			DataName = Encoding.Unicode.GetString(data, 8, nNameLength);
			int nIdx = 8 + nNameLength;
			uint ulCount = GetNumber(data, nIdx, 4);
			for (nIdx += 4; ulCount > 0; ulCount--)
			{
				DriverAPIs.TagEntryCopy c = new DriverAPIs.TagEntryCopy(data, nIdx, data.Length - nIdx);
				nIdx += c.GetByteSize();
				TagEntry tagEntry = new TagEntry(this, c.m_strTagName, c.m_eDataType, c.m_usArrayCnt, c.m_usArrayDim2, c.m_usArrayDim3,
					c.m_usArrayStart1, c.m_usArrayStart2, c.m_usArrayStart3, c.m_usStructArray, c.m_strAddress, c.m_strComment,
					c.m_eValKind, c.m_eCXLink);
				m_TagEntryList.Add(tagEntry.GetEntryKeyName(), tagEntry);
			}
			m_eEditType = EDIT_TYPE.NONE;
		}

		public void Save(out byte[] data, EDIT_TYPE eEditType)
		{
			List<byte> block = new List<byte>();
			byte[] abName = Encoding.Unicode.GetBytes(DataName);
			PutNumber(block, DataNumber, 2);
			PutNumber(block, RrfCount, 2);
			PutNumber(block, (uint)m_eSeries, 2);
			PutNumber(block, (uint)abName.Length, 2);
			block.AddRange(abName);
			PutNumber(block, (uint)EntryCount, 4);
			for (int i = 0; i < EntryCount; i++)
			{
				byte[] abEntry;
				new DriverAPIs.TagEntryCopy(GetTagEntry(i)).GetByteData(out abEntry);
				block.AddRange(abEntry);
			}
			data = block.ToArray();
			m_eEditType = EDIT_TYPE.NONE;
		}

		private static uint GetNumber(byte[] data, int nIdx, int nSize)
		{
			uint value = 0;
			for (int i = 0; i < nSize; i++)
			{
				value = (value << 8) | data[nIdx + i];
			}
			return value;
		}

		private static void PutNumber(List<byte> block, uint value, int nSize)
		{
			for (int i = nSize - 1; i >= 0; i--)
			{
				block.Add((byte)(value >> (8 * i)));
			}
		}
	}
}
