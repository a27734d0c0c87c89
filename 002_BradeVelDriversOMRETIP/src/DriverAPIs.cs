/*
 * Wraps a module held in a ModuleBuilder. Most public members look up one of its global methods by
 * name and invoke it by reflection, passing the handle m_h first and pinning arrays and out values
 * so the invoked function can fill them. CreateDriver must run first, because it fills m_h and
 * stores the module that all later calls use. Buffer sizes come from driver properties, such as
 * the device item size and the largest string size, read through the same indexer.
 * ObtainExtraSoftPLCInfo and MergeExtraSoftPLCInfo move tag entries through a byte stream made of
 * a UTF-16 header, a 2-byte count and TagEntryCopy records, and both work on the EXTFile cached in
 * DriverProperty.DrvProperty.m_extFile.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Text;
using BradeVel.BaseClasses.EditDriver;
using DriverProperty = BradeVel.Drivers.OMR_ETIP.DriverProperty;

namespace BradeVel.Drivers.OMR_ETIP
{
    /// <summary>OMR_ETIPコントロール用インターフェース</summary>
    /// <remarks>IDriverAPIsの派生クラスです。</remarks>
    public class DriverAPIs : IDriverAPIs
    {
        #region Override from IDriverAPIs

        #region 拡張ファイル機能
        /// <summary>
        /// このドライバで拡張ファイルの内容を解析する必要があるか？
        /// </summary>
        /// <param name="Model">機種</param>
        /// <returns>[true]:必要がある</returns>
        public bool NeedExtraSoftPLCInfo(UInt16 Model)
        {
            // Models 0 and 32513 are the only values that report false; every other model,
            // including unknown ones, reports true. ObtainExtraSoftPLCInfo and
            // MergeExtraSoftPLCInfo exclude the same two values at their start, so keep the three
            // checks in step.
            if ((Model == 0) ||
                    (Model == 32513))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 拡張ファイルDLデータ抽出
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="AddressList">アドレスリスト</param>
        /// <param name="Data">拡張ファイルに格納されているタグエントリに関する情報</param>
        /// <returns>0:正常
        ///         非0:エラー</returns>
        /// <remarks>コントローラに接続している状態で、接続しているコントローラの拡張ファイルの
        ///          情報を取得するためのAPIの一つです。</remarks>
        public UInt32 ObtainExtraSoftPLCInfo(UInt16 Model, string[] AddressList, out byte[] Data)
        {
            // Data is cleared first so that every early return hands the caller null, including
            // the error paths that still report 0. A 0 result with null Data therefore means there
            // is nothing to copy.
            Data = null;

            // The excluded models and a null or empty AddressList return 0 with no data; this
            // method never signals failure through its return value.
            if ((Model == 0) ||
                    (Model == 32513) ||
                    (AddressList == null) || (AddressList.Length == 0))
            {
                return 0;
            }

            // The extension file is loaded once and cached in the shared
            // DriverProperty.DrvProperty.m_extFile. MergeExtraSoftPLCInfo uses and refreshes the
            // same cache, so after the first call both methods work on one EXTFile instance.
            EXTFile extFile = null;
            if (DriverProperty.DrvProperty.m_extFile == null)
            {
                extFile = new EXTFile(this);
                // Load receives the variable by ref and may replace the instance; whatever it
                // leaves in extFile is the object that gets cached.
                extFile.Load(ref extFile);
                DriverProperty.DrvProperty.m_extFile = extFile;
            }
            else
            {
                extFile = DriverProperty.DrvProperty.m_extFile;
            }

            TagData tagData = null;
            // Bits 8 to 11 of Model select the tag data number and bits 0 to 7 the PLC series. For
            // example, Model 0x0203 gives tag data 2 and series 3.
            extFile.GetTagData((UInt16)((Model & 0x0F00) >> 8), out tagData);
            if (tagData == null)
            {
                // エラー発生時も、返り値は正常終了とする★
                return 0;
            }

            int i = 0;
            int j = 0;
            // Entries are keyed by GetEntryKeyName, so several addresses that name the same tag
            // yield one record. Non-public tags are keyed by their upper-cased name, so names that
            // differ only in case also merge into one record.
            Hashtable tagEntryCopyHashTable = new Hashtable();

            // タグリストの作成
            for (i = 0; i < AddressList.Length; i++)
            {
                TagEntryCopy tagEntryCopy = null;
                string strTagEntryName = null;

                // タグエントリ名称の切り出し
                if ((UInt16)(Model & 0x00ff) == (UInt16)PLC_SERIES.OMR_ETIP_EN_MODEL_NJ)
                {
                    strTagEntryName = TagEntryCopy.GetTagEntryName_NJ(AddressList[i]);
                }
                else
                {
                    strTagEntryName = TagEntryCopy.GetTagEntryName(AddressList[i]);
                }

                // 拡張ファイルから、対応する TagEntry の取得
                if (strTagEntryName != null)
                {
                    // A tag that is absent from the extension file is skipped without any error.
                    TagEntry tagEntry = tagData.GetTagEntry(strTagEntryName, false);
                    if (tagEntry != null)
                    {
                        // The TagEntryCopy constructor throws when the found entry has a null or
                        // empty name. Nothing here catches that exception, so it leaves this
                        // method.
                        tagEntryCopy = new TagEntryCopy(tagEntry);
                        if (!tagEntryCopyHashTable.ContainsKey(tagEntryCopy.GetEntryKeyName()))
                        {
                            tagEntryCopyHashTable.Add(tagEntryCopy.GetEntryKeyName(), tagEntryCopy);
                        }
                    }
                }
            }

            // エントリ情報の纏め
            if (tagEntryCopyHashTable.Count == 0)
            {
                // When no address matched a tag, the method returns 0 and Data stays null.
                return 0;
            }

            IDictionaryEnumerator tagEntryCopyEnumerator = null;
            // CONST_HEADER is encoded as UTF-16LE at 2 bytes per character, giving 16 bytes.
            // MergeExtraSoftPLCInfo compares the first bytes of the stream against exactly this
            // array.
            byte[] header = Encoding.Unicode.GetBytes(CONST_HEADER);
            // Size is the header, plus the 2-byte count, plus each record's GetByteSize. For
            // example, one tag "AB" with an empty address and a null comment gives 16 + 2 + (24 +
            // 4 + 0 + 0 + 1) = 47 bytes.
            int nCopyDataSize = header.Length + 2;
            tagEntryCopyEnumerator = tagEntryCopyHashTable.GetEnumerator();
            // The sizing pass and the writing pass below enumerate the same unchanged Hashtable,
            // so they visit the records in the same order and fill the buffer exactly. Records
            // follow the Hashtable's order, not the order of AddressList.
            while (tagEntryCopyEnumerator.MoveNext())
            {
                TagEntryCopy tmpTagEntryCopy = (TagEntryCopy)tagEntryCopyEnumerator.Value;
                if (tmpTagEntryCopy != null)
                {
                    nCopyDataSize += tmpTagEntryCopy.GetByteSize();
                }
            }

            Data = new byte[nCopyDataSize];
            int nIdx = 0;

            for (i = 0; i < header.Length; i++)
            {
                Data[nIdx++] = header[i];
            }
            // The count is written big-endian in two bytes and only its low 16 bits are kept. A
            // count above 65535 would therefore be stored modulo 65536, while every record is
            // still written.
            Data[nIdx++] = (byte)((tagEntryCopyHashTable.Count & '\uFF00') >> 8);
            Data[nIdx++] = (byte)(tagEntryCopyHashTable.Count & '\u00FF');

            tagEntryCopyEnumerator = tagEntryCopyHashTable.GetEnumerator();
            while (tagEntryCopyEnumerator.MoveNext())
            {
                TagEntryCopy tmpTagEntryCopy = (TagEntryCopy)tagEntryCopyEnumerator.Value;
                if (tmpTagEntryCopy != null)
                {
                    byte[] data = null;
                    // GetByteData produces exactly GetByteSize bytes, which matches the size added
                    // for this record during allocation.
                    tmpTagEntryCopy.GetByteData(out data);
                    if (data != null)
                    {
                        for (j = 0; j < data.Length; j++)
                        {
                            Data[nIdx++] = data[j];
                        }
                    }
                }
            }
            // Success also returns 0; a caller can tell success apart only by Data being non-null.
            return 0;
        }

        /// <summary>
        /// 拡張ファイルに対して、DLデータの内容にそって、拡張領域への書込みを行う
        /// </summary>
        /// <param name="ePLCSeries">PLC cj or nj or plc情報</param>
        /// <param name="tagData">タグデータエディタのタグデータ</param>
        /// <param name="tagEntryAddHashTable">拡張ファイルにコピーするべきタグエントリ</param>
        /// <param name="tagEntryNameConflictList">コピーするべきタグのタグエントリ配列</param>
        /// <param name="tagEntryNewNameConflictList">コピーする先の新たに割り当てるタグエントリー配列</param>
        /// <returns>true:OK
        ///          false:キャンセル、失敗</returns>
        private bool RenameConflict(
                                                PLC_SERIES ePLCSeries,
                                                TagData tagData,
                                                Hashtable tagEntryAddHashTable,
                                                ArrayList tagEntryNameConflictList,
                                                out ArrayList tagEntryNewNameConflictList
                                              )
        {
            // The out list is set before the dialog opens, so a cancelled dialog leaves an empty
            // list rather than null.
            tagEntryNewNameConflictList = new ArrayList();
            // The dialog receives the tags already scheduled for addition together with the
            // conflicting ones.
            RenameConflictDlg infoDlg = new RenameConflictDlg(this, ePLCSeries, tagData, tagEntryAddHashTable, tagEntryNameConflictList);
            if (infoDlg.ShowDialog() == DialogResult.OK)
            {
                // MergeExtraSoftPLCInfo reads this list with the same index as the conflict list.
                // The list is therefore expected to hold one renamed entry per conflicting entry,
                // in the same order.
                tagEntryNewNameConflictList = infoDlg.ConflictTagEntryList;
                // The dialog is disposed on both paths, after its result has been read.
                infoDlg.Dispose();
                return true;
            }

            infoDlg.Dispose();
            return false;
        }

        /// <summary>
        /// 拡張ファイルへデータの常駐
        /// </summary>
        /// <remarks>拡張ファイルの情報を拡張ファイルのタグデータへ纏め、その内容に従って、
        ///          拡張ファイルへの書き込みを行います。</remarks>
        /// <param name="Model">機種</param>
        /// <param name="AddressList">アドレスリスト</param>
        /// <param name="Data">拡張ファイルの被常駐情報</param>
        /// <returns>0:正常
        ///             1:正常(実行したFALファイルの記述を変更したので、
        ///                    コントローラ書き込みが必要なメッセージを表示する)
        ///         2:正常(実行したFALファイルの記述を変更したので、
        ///                    コントローラ書き込みが不要なメッセージを表示する)
        ///             100:（エラー時）
        ///             それ以外:予約</returns>
        public UInt32 MergeExtraSoftPLCInfo(UInt16 Model, string[] AddressList, byte[] Data)
        {
            // These are the same exclusions as in ObtainExtraSoftPLCInfo, plus a null Data. All of
            // them return 0 without touching the extension file or AddressList.
            if ((Model == 0) ||
                    (Model == 32513) ||
                    (AddressList == null) ||
                    (AddressList.Length == 0) ||
                    (Data == null))
            {
                return 0;
            }

            int i = 0;
            int j = 0;
            int nIdx = 0;
            // nDataSize later becomes the number of bytes left after nIdx, and it shrinks by the
            // size of each parsed record.
            int nDataSize = Data.Length;

            bool bIsTagEntryAdded = false;
            bool bIsReplaceAddress = false;

            // The resource base name uses the runtime type's namespace, so a subclass in another
            // namespace looks up a different String resource. This manager only supplies the
            // message box caption when adding a tag fails.
            ResourceManager resourceMan = new ResourceManager(
                                                        string.Format("{0}.String", this.GetType().Namespace), 
                                                        Assembly.GetExecutingAssembly()
                                                        );

            #region タグエントリデータの作成
            // This is the same lazy cache as in ObtainExtraSoftPLCInfo. Tags added by AddTagEntry
            // further down go into this shared instance.
            EXTFile extFile = null;
            if (DriverProperty.DrvProperty.m_extFile == null)
            {
                extFile = new EXTFile(this);
                extFile.Load(ref extFile);
                DriverProperty.DrvProperty.m_extFile = extFile;
            }
            else
            {
                extFile = DriverProperty.DrvProperty.m_extFile;
            }

            TagData tagData = null;
            // The tag data number comes from bits 8 to 11 of Model, as in ObtainExtraSoftPLCInfo.
            extFile.GetTagData((UInt16)((Model & 0x0F00) >> 8), out tagData);
            if (tagData == null)
            {
                // エラー発生時も、返り値は正常終了とする★
                return 0;
            }

            ArrayList tagEntryArrayList = new ArrayList();  // 新規作成したタグエントリ
            // Holds the created entries whose name does not exist yet, keyed by GetEntryKeyName.
            Hashtable tagEntryAddHashTable = new Hashtable();
            // Holds the created entries whose name clashes with an existing tag, in stream order.
            ArrayList tagEntryNameConflictArrayList = new ArrayList();

            #region Fileヘッダの確認
            byte[] header = Encoding.Unicode.GetBytes(CONST_HEADER);
            // The stream must start with the UTF-16 bytes of CONST_HEADER, and any mismatch
            // returns 100. This loop sits outside the try, so a Data shorter than the header
            // throws IndexOutOfRangeException instead of returning 100.
            for (i = 0; i < header.Length; i++)
            {
                if (Data[nIdx++] != header[i])
                {
                    return 100;
                }
            }
            #endregion

            #region コピーデータの常駐
            UInt16 usEntryCount = 0;
            // The record count is two bytes, big-endian, as ObtainExtraSoftPLCInfo writes it; for
            // example, bytes 0x01 0x02 give 258.
            usEntryCount = (ushort)((Data[nIdx++] << 8)); // High bits
            usEntryCount += Data[nIdx++];                // Low bits

            // From here on, nIdx + nDataSize always equals Data.Length, which is the condition the
            // TagEntryCopy byte constructor checks.
            nDataSize = nDataSize - nIdx;
            for (UInt16 i1 = 0; i1 < usEntryCount; i1++)
            {
                TagEntryCopy tagEntryCopy = null;
                try
                {
                    // Parses one record at nIdx. The constructor throws on a short or inconsistent
                    // record, and the catch below turns that into 100.
                    tagEntryCopy = new TagEntryCopy(Data, nIdx, nDataSize);
                    TagEntry tagEntry = null;

                    #region コピー作成のためのチェック
                    {
                        // The driver API for the property check is resolved again for each record,
                        // first by the OMR driver ID and then by the merge driver ID. If both give
                        // null, the indexer access below throws NullReferenceException and the
                        // merge ends with 100.
                        m_api = DriverProperty.DrvProperty.DriverAPIs(DriverProperty.nOMRDriverID);
                        if (m_api == null)
                        {
                            m_api = DriverProperty.DrvProperty.DriverAPIs(DriverProperty.DrvProperty.m_DrvIDforMerge);
                        }

                        // Check原因は、１次元コピー / DEVICE200を上手く処理できないため
                        if (PLC_SERIES.OMR_ETIP_EN_MODEL_CJ2 == tagData.GetPLCSeriesFromTagDataNumber())
                        {
                            // エラー理由: NJ以外は DT/BOOL/COMMENT以外はタグデータのインポートを受け付けないので・・・
                            if ((UInt16)DATA_TYPE.ALL <= tagEntryCopy.m_eDataType)
                            {
                                // For CJ2 tag data, a data type at or above DATA_TYPE.ALL aborts
                                // the whole merge, not just this record.
                                return 100;
                            }

                            // When the property "[lan],startarrayindexzero" reads "1", every array
                            // start must be zero, and a nonzero start in any of the three
                            // dimensions aborts the merge. A property that cannot be read returns
                            // null, so the comparison simply fails.
                            if (((String)m_api[String.Format("[lan],{0}", "startarrayindexzero")] == "1") && ((tagEntryCopy.m_usArrayStart1 != 0) || (tagEntryCopy.m_usArrayStart2 != 0) || (tagEntryCopy.m_usArrayStart3 != 0)))
                            {
                                return 100;
                            }
                        }
                        else
                        {
                            // エラー理由: NJ以外は DT/BOOL/COMMENT以外はタグデータのインポートを受け付けないので・・・
                            if ((UInt16)DATA_TYPE_NJ.ALL <= tagEntryCopy.m_eDataType)
                            {
                                // The other series compare against DATA_TYPE_NJ.ALL instead of
                                // DATA_TYPE.ALL.
                                return 100;
                            }

                            // The array-start rule is the same as in the CJ2 branch.
                            if ((String)m_api[String.Format("[lan],{0}", "startarrayindexzero")] == "1" )
                            {
                                if ((tagEntryCopy.m_usArrayStart1 != 0) || (tagEntryCopy.m_usArrayStart2 != 0) || (tagEntryCopy.m_usArrayStart3 != 0))
                                    return 100;
                            }
                        }

                        // The read position moves past the record before CreateTagEntry is tried.
                        // A record that fails creation is therefore skipped cleanly, and the next
                        // record still starts at the right offset.
                        nIdx += tagEntryCopy.GetByteSize();
                        nDataSize -= tagEntryCopy.GetByteSize();

                    }
                    #endregion

                    // CreateTagEntry builds a TagEntry from the parsed fields and returns it
                    // through tagEntry. The entry is only collected here; the adding happens
                    // through AddTagEntry further down.
                    if (TAG_STATUS.SUCCESS != tagData.CreateTagEntry(
                                                                                                tagEntryCopy.m_strTagName,
                                                                                                tagEntryCopy.m_eDataType,
                                                                                                tagEntryCopy.m_usArrayCnt,
                                                                                                tagEntryCopy.m_usArrayDim2,
                                                                                                tagEntryCopy.m_usArrayDim3,
                                                                                                tagEntryCopy.m_usArrayStart1,
                                                                                                tagEntryCopy.m_usArrayStart2,
                                                                                                tagEntryCopy.m_usArrayStart3,
                                                                                                tagEntryCopy.m_usStructArray,
                                                                                                tagEntryCopy.m_strAddress,
                                                                                                tagEntryCopy.m_strComment,
                                                                                                tagEntryCopy.m_eValKind,
                                                                                                tagEntryCopy.m_eCXLink,
                                                                                                out tagEntry
                                                                                             ))
                    {
                        // A creation failure drops only this record and is not treated as an
                        // error.
                        continue;
                    }

                    tagEntryArrayList.Add(tagEntry);
                                   
                }
                catch
                {
                    // Any exception while parsing or checking a record, such as one from a
                    // truncated stream, ends the merge with 100.
                    return 100;
                }
            }

            // Each created entry is classified against the current tags by a case-insensitive
            // linear search on the name. The loop leaves k at the matching index, or at the tag
            // count when nothing matched.
            for (i = 0; i < tagEntryArrayList.Count; i++)
            {
                TagEntry cpTagEntry = (TagEntry)tagEntryArrayList[i];

                int k = 0;
                // 存在確認
                for (k = 0; k < tagData.GetTagEntryCount(); k++)
                {
                    // エントリが既に存在する
                    TagEntry oldTagEntry = tagData.GetTagEntry(k);

                    if (String.Compare(cpTagEntry.TagName, oldTagEntry.TagName, true) == 0)
                    {
                        break;
                    }
                }

                // 無い場合、新規作成
                if (k >= tagData.GetTagEntryCount())
                {
                    // Hashtable.Add throws ArgumentException for a repeated key, and this loop is
                    // outside the try. Streams written by ObtainExtraSoftPLCInfo hold unique keys.
                    tagEntryAddHashTable.Add(cpTagEntry.GetEntryKeyName(), cpTagEntry);
                    continue;
                }

                // An existing tag with the same name that IsNameConflict does not flag is neither
                // added nor renamed, and addresses that refer to it stay unchanged.
                if (TagEntry.IsNameConflict(cpTagEntry, tagData.GetTagEntry(k)))
                {
                    tagEntryNameConflictArrayList.Add(cpTagEntry);
                    continue;
                }
            }
            #endregion

            #region コンフリクトの回避
            // The list stays empty when there are no conflicts, so both rename loops below do
            // nothing.
            ArrayList conflictRenameAssignedList = new ArrayList();

            if (0 < tagEntryNameConflictArrayList.Count)
            {
                // The dialog gets the series from the low byte of Model. Cancelling it aborts the
                // merge with 100 before anything is added.
                if (!RenameConflict(
                                                    (PLC_SERIES)(Model & 0x00ff),
                                                    tagData,
                                                    tagEntryAddHashTable,
                                                    tagEntryNameConflictArrayList,
                                                    out conflictRenameAssignedList
                                                  )
                    )
                {
                    return 100;
                }
            }
            #endregion

            #region 拡張ファイルへデータのコピー
            UInt32 ulErrID = 0;

            // When DisableCopyPasteAddTag is set, nothing is added and bIsTagEntryAdded stays
            // false. The address replacement below still runs for renamed conflicts.
            if (!extFile.DisableCopyPasteAddTag)
            {
                // NewTagEntryの作成 (Nj用タグを除く)
                IDictionaryEnumerator newTagEntryAdd = tagEntryAddHashTable.GetEnumerator();

                while (newTagEntryAdd.MoveNext())
                {
                    // The first failing add shows a message box and returns 100. Tags already
                    // added in this loop are not removed, and the file is not saved on that path.
                    TAG_STATUS eNewErr = tagData.AddTagEntry((TagEntry)newTagEntryAdd.Value, out ulErrID);

                    if (TAG_STATUS.SUCCESS != eNewErr)
                    {
                        tagData.DisplayMessageBox(resourceMan.GetString("CAPTION_TAG_DATA_ERROR"), String.Empty, eNewErr, ulErrID);
                        return 100;
                    }

                    bIsTagEntryAdded = true;
                }

                // ネーム重複したEntryを追加
                for (i = 0; i < conflictRenameAssignedList.Count; i++)
                {
                    // For a renamed entry, ALREADY_EXISTS is accepted without setting
                    // bIsTagEntryAdded. Any other failure shows a message box and returns 100.
                    TAG_STATUS eConfErr = tagData.AddTagEntry((TagEntry)conflictRenameAssignedList[i], out ulErrID);

                    switch (eConfErr)
                    {
                        case TAG_STATUS.SUCCESS:
                            bIsTagEntryAdded = true;
                            break;
                        case TAG_STATUS.ALREADY_EXISTS:
                            break;
                        default:
                            tagData.DisplayMessageBox(resourceMan.GetString("CAPTION_TAG_DATA_ERROR"), String.Empty, eConfErr, ulErrID);
                            return 100;
                    }
                }            
            }
            #endregion

            #region 元アドレスの置き換え
            // AddressList is rewritten in place, so the caller's array receives the new names. The
            // non-NJ GetTagEntryName is used here for every series.
            for (i = 0; i < AddressList.Length; i++)
            {
                string tagEntryName = null;
                tagEntryName = TagEntryCopy.GetTagEntryName(AddressList[i]);

                if (tagEntryName != null)
                {
                    j = 0;
                    // conflictRenameAssignedList[j] is read as the new entry for
                    // tagEntryNameConflictArrayList[j], so the two lists are walked with the same
                    // index.
                    for (j = 0; j < tagEntryNameConflictArrayList.Count; j++)
                    {
                        TagEntry tagEntryConflict = (TagEntry)tagEntryNameConflictArrayList[j];
                        TagEntry tagEntryNameNew = (TagEntry)conflictRenameAssignedList[j];
                        // This match is case-sensitive, unlike the case-insensitive search that
                        // found the conflicts.
                        if (String.Compare(tagEntryName, tagEntryConflict.TagName, false) == 0)
                        {
                            // Only the tag name, which follows the first ']', is replaced.
                            int nTagIdx = AddressList[i].IndexOf(']') + 1;
                            // Example: for "[A]Old.X" with Old renamed to New, nTagIdx is 3 and
                            // the result is "[A]" + "New" + ".X". The tail starts at nTagIdx plus
                            // the old name's length, so the old name must follow the first ']'
                            // directly.
                            AddressList[i] = AddressList[i].Substring(0, nTagIdx) + tagEntryNameNew.TagName + AddressList[i].Substring(nTagIdx + tagEntryName.Length);
                            bIsReplaceAddress = true;
                        }
                    }
                }
            }
            #endregion

            #region 拡張ファイルの書き込み
            // Returns 1 only when something was added and Save reports EDIT_TYPE.UPDATED; the
            // saved instance is then stored back in the shared cache.
            if (bIsTagEntryAdded)
            {
                if (EDIT_TYPE.UPDATED == extFile.Save())
                {
                    DriverProperty.DrvProperty.m_extFile = extFile;
                    return 1;
                }
            }
            // Otherwise returns 2 when any address was renamed, even if a save did not report an
            // update, and 0 when neither happened.
            if (bIsReplaceAddress)
            {
                return 2;
            }
            #endregion
            #endregion

            return 0;
        }
        #endregion

        #region 弊社オリジナル

        /// <summary>
        /// Capacity of the buffer DeviceItemToString allocates; the default is 32, and
        /// SetDeviceStringSize changes it.
        /// </summary>
        private ushort m_usDeviceStringSize = 32;

        public DriverAPIs()
        {

            // The handle stays 0 until CreateDriver fills it. The string buffer size starts at
            // 4096 characters and can only grow through SetStringMaxSize.
            m_h = 0;
            m_usStringMaxSize = 4096;
        }

        #endregion

        /// <summary>
        /// Keeps m_usStringMaxSize at the largest size seen so far: with 4096 stored, a report of
        /// 300 leaves 4096 and a report of 5000 replaces it. The value is cast to ushort, so a
        /// report above 65535 keeps only its low 16 bits.
        /// </summary>
        protected virtual void SetStringMaxSize(uint uiStringMaxSize)
        {
            if (m_usStringMaxSize < uiStringMaxSize)
            {
                m_usStringMaxSize = (ushort)uiStringMaxSize;
            }
        }

        /// <summary>
        /// プロパティの提供
        /// </summary>
        /// <param name="strKey">取得用文字列</param>
        /// <param name="ulLen">取得用文字列の最大容量</param>
        /// <returns>正常時:取得した文字列
        ///         異常時:null</returns>
        /// <remarks>コントローラの提供するパラメータ等の取得のためのAPIです。</remarks>
        public virtual object this[string strKey, uint ulLen]
        {
            get
            {
                try
                {
                    // The buffer holds ulLen characters, and ulLen is also passed to the module's
                    // GetProperty so it knows the limit.
                    StringBuilder strBuf = new StringBuilder((int)ulLen);
                    // GetProperty is looked up as a global method of the module and invoked
                    // statically with the handle first. Before CreateDriver, m_mod is null, and
                    // the resulting exception is caught below.
                    m_mod.GetMethod("GetProperty").Invoke(null, new object[] { m_h, strKey, strBuf, ulLen });
                    // An empty result is reported as null, the same as a failure, so callers
                    // cannot tell an empty property from a missing one.
                    return strBuf.ToString() == "" ? null : strBuf.ToString();
                }
                catch (Exception)
                {
                    // Every exception, including a missing module method or a null module, becomes
                    // null.
                    return null;
                }
            }
        }

        /// <summary>
        /// プロパティの提供
        /// </summary>
        /// <param name="strKey">取得・設定する文字列</param>
        /// <returns>正常時:strKeyに設定された文字列
        ///          異常時:null</returns>
        /// <remarks>コントローラの提供するパラメータ等の取得のためのAPIです。</remarks>
        public virtual object this[string strKey]
        {
            get
            {
                // Reads with an 8192-character buffer.
                return this[strKey, 8192];
            }
            set
            {
                // Null is written as an empty string and other values through ToString. Unlike the
                // getter, the setter does not catch exceptions.
                if (value == null)
                {
                    m_mod.GetMethod("SetProperty").Invoke(null, new object[] { m_h, strKey, "" });
                    return;
                }
                m_mod.GetMethod("SetProperty").Invoke(null, new object[] { m_h, strKey, value.ToString() });
            }
        }

        /// <summary>
        /// OMR_ETIPドライバに接続するために必要なオブジェクトを返します
        /// </summary>
        /// <param name="mod">ドライバクラスが所属するモジュール</param>
        /// <returns>0:正常
        ///              非0:エラー</returns>
        /// <remarks>作成不要</remarks> 
        public virtual uint CreateDriver(ModuleBuilder mod)
        {
            uint ulRet;
            unsafe
            {
                // m_h is pinned and its address passed, so the module's CreateDriver can write the
                // handle straight into the field that every later call uses.
                fixed (uint* pulPointer = &m_h)
                {
                    ulRet = (uint)mod.GetMethod("CreateDriver").Invoke(null, new object[] { (IntPtr)pulPointer });
                }
            }
            // The module is stored only after CreateDriver returns; if the invoke throws, m_mod
            // keeps its previous value.
            m_mod = mod;
            return ulRet;
        }

        /// <summary>
        /// OMR_ETIPドライバオブジェクトを破棄します
        /// </summary>
        /// <returns>0:正常
        ///              非0:エラー</returns>
        /// <remarks>作成不要</remarks>
        public virtual uint ReleaseDriver()
        {
            // Uses the handle filled by CreateDriver; m_h itself is not reset afterwards.
            return (uint)m_mod.GetMethod("ReleaseDriver").Invoke(null, new object[] { m_h });
        }

        /// <summary>
        /// プロパティの項目数を取得する
        /// </summary>
        /// <param name="Group">グループ名</param>
        /// <param name="EnumCount">一覧数を格納する領域へのポインタ</param>
        /// <returns>0:正常
        ///             非0:エラー</returns>
        /// <remarks>プロパティのリストを列挙するためのAPIです。
        ///          プロパティタブを作成する際に使用して下さい。</remarks>
        public virtual unsafe uint EnumPropertyCount(string Group, out uint EnumCount)
        {
            uint ulStringMax;
            uint ulRet;

            // Both results come back through pointers: EnumCount is pinned, while ulStringMax is a
            // local and needs no pinning.
            fixed (uint* pulEnumCount = &EnumCount)
            {
                uint* pulStringMax = &ulStringMax;
                ulRet = (uint)m_mod.GetMethod("EnumPropertyCount").Invoke(null, new object[] { m_h, Group, (IntPtr)pulEnumCount, (IntPtr)pulStringMax });
                // The reported maximum string size goes to SetStringMaxSize, which later sizes the
                // key buffers of EnumProperty and EnumConnectType.
                SetStringMaxSize(ulStringMax);
            }
            return ulRet;
        }

        /// <summary>
        /// プロパティ一覧データを取得する
        /// </summary>
        /// <param name="Group">グループ名</param>
        /// <param name="Index">インデックス</param>
        /// <param name="Key">プロパティ[キー文字列]</param>
        /// <returns>0:正常
        ///             非0:エラー</returns>
        /// <remarks>プロパティのリスト項目を取得するためのAPIです。
        ///          プロパティタブを作成する際に使用して下さい。</remarks>
        public virtual uint EnumProperty(string Group, uint Index, out string Key)
        {
            uint ulMaxStringSize;
            // Called for its effect on m_usStringMaxSize, so the key buffer below is large enough;
            // the count it returns is not read.
            EnumPropertyCount(Group, out ulMaxStringSize);
            StringBuilder sbKey = new StringBuilder(m_usStringMaxSize);

            uint ulRet = (uint)m_mod.GetMethod("EnumProperty").Invoke(null,
            new object[] {
                m_h,
                Group,
                Index,
                sbKey,
                m_usStringMaxSize
            });
            Key = sbKey.ToString();

            return ulRet;
        }

        /// <summary>
        /// OMR_ETIPドライバ定義のプロパティのデフォルト値を取得します
        /// </summary>
        /// <param name="Key">プロパティ[キー文字列]</param>
        /// <param name="Val">２バイトバージョン :プロパティ値格納領域へのポインタ
        ///                                    バイト配列バージョン :プロパティ値格納バイト配列の参照ポインタ</param>
        /// <returns>0:正常
        ///              非0:エラー</returns>
        /// <remarks>プロパティのデフォルト値を取得するためのAPIです。</remarks>
        public virtual uint GetDefaultProperty(string Key, out string Val)
        {
            ushort usStringSize;

            // The status of the size query is not checked. GetPropertySize sets the size to 0
            // first, so a failed query yields a zero-capacity buffer.
            GetPropertySize(Key, out usStringSize);
            StringBuilder sbVal = new StringBuilder(usStringSize);

            uint ulRet = (uint)m_mod.GetMethod("GetDefaultProperty").Invoke(null,
            new object[] {
                m_h,
                Key,
                sbVal,
                usStringSize
            });
            Val = sbVal.ToString();
            return ulRet;
        }

        /// <summary>
        /// 機種に応じた規定のアドレス値を返します
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">アドレス値格納領域へのポインタ</param>
        /// <returns>0:正常
        ///             非0:エラー</returns>
        /// <remarks>アドレスやデザインモードでの規定のデバイスアドレスを設定するためのAPIです。
        ///          アドレスのデフォルト値を決定する際に使用して下さい。</remarks>
        public virtual unsafe uint GetDefaultAddress(ushort Model, byte Type, out byte[] DeviceItem)
        {

            // Device items are byte blocks whose size comes from the "deviceitemsize" property.
            // The same size is passed so the module knows how many bytes the array holds.
            ushort usSize = DeviceItemSize();
            DeviceItem = new byte[usSize];

            uint ulRet;
            fixed (byte* DeviceItemArray = DeviceItem)
            {
                ulRet = (uint)m_mod.GetMethod("GetDefaultAddress").Invoke(null,
                new object[] {
                        m_h,
                        Model,
                        Type,
                        (IntPtr)DeviceItemArray,
                        usSize
                });
            }
            return ulRet;
        }

        /// <summary>
        /// OMR_ETIPドライバで扱うインダストリアルイーサネットの通信方式の項目数を取得する
        /// </summary>
        /// <param name="EnumCount">通信方式の項目数へのポインタ</param>
        /// <returns>0:正常
        ///          非0:エラー</returns>
        /// <remarks>通信方式を列挙するためのAPIです。通信I/Fの設定を行う際に使用して下さい。
        ///          OMR_ETIPドライバが扱える通信方式は"ＯＭＲＤ"の1つです。</remarks>
        public virtual unsafe uint EnumConnectTypeCount(out uint EnumCount)
        {
            uint ulRet;
            ushort usStringSize;
            // The count and the longest name length both come back through pointers; the length
            // updates m_usStringMaxSize for EnumConnectType.
            fixed (uint* ulEnumCount = &EnumCount)
            {
                ushort* pusStringSize = &usStringSize;
                ulRet = (uint)m_mod.GetMethod("EnumConnectTypeCount").Invoke(null,
                    new object[] { 
                        m_h,
                        (IntPtr)ulEnumCount,
                        (IntPtr)pusStringSize
                });
                SetStringMaxSize(usStringSize);
            }
            return ulRet;
        }

        /// <summary>
        /// OMR_ETIPドライバで扱うインダストリアルイーサネット(OMR)通信方式項目を取得する
        /// </summary>
        /// <param name="Index">列挙インデックス</param>
        /// <param name="Key">通信方式の項目格納文字列へのポインタ</param>
        /// <param name="ConnectMax">通信Noの取得数へのポインタ</param>
        /// <returns>0:正常
        ///                 非0:エラー</returns>
        /// <remarks>通信方式を列挙するためのAPIです。コネクション設定の通信タイプを行う際に使用して下さい。
        ///          OMR_ETIPドライバが扱える通信方式は"ＯＭＲＤ"の1つです。</remarks>
        public virtual unsafe uint EnumConnectType
            (UInt32 Index, out String Key, out UInt32 ConnectMax)
        {
            uint ulStringCount;
            // Refreshes m_usStringMaxSize before the key buffer is sized; the count itself is not
            // used.
            EnumConnectTypeCount(out ulStringCount);
            uint ulRet;
            fixed (uint* ulConnectMax = &ConnectMax)
            {
                // ConnectMax stays pinned during the call, so the module can write the connection
                // count into it.
                StringBuilder sbKey = new StringBuilder(m_usStringMaxSize);
                ulRet = (uint)m_mod.GetMethod("EnumConnectType").Invoke(null, new object[]{
                    m_h,
                    Index,
                    sbKey,
                    m_usStringMaxSize,
                    (IntPtr)ulConnectMax
                });
                Key = sbKey.ToString();
            }
            return ulRet;
        }


        /// <summary>
        /// デバイスアドレスの文字列表現(SoftPLC)をデバイスアイテム構造体の配列に変換します
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceAddr">デバイスアドレスの文字列表現</param>
        /// <param name="DeviceItem">OMR変換用構造体(バイト配列)</param>
        /// <param name="IsBit">false:WordMax境界でデバイスタイプVarの文字列表現からビットポジションを削除する
        ///                    true:デバイスタイプ判定を行いない。強制的にBitPositionを付加する</param>
        /// <returns>0:正常
        ///             非0:エラー</returns>
        /// <remarks>作成不要</remarks>
        public virtual unsafe uint StringToDeviceItem(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit)
        {
            // The output array has the property-defined device item size, and usSize tells the
            // module that capacity.
            ushort usSize = (DeviceItemSize());
            DeviceItem = new byte[usSize];

            uint ulRet;
            fixed (byte* DeviceItemArray = DeviceItem)
            {
                ulRet = (uint)m_mod.GetMethod("StringToDeviceItem").Invoke(null,
                new object[] {
                        m_h,
                        Model,
                        DeviceAddr,
                        (IntPtr)DeviceItemArray,
                        usSize,
                        IsBit
                });
            }
            return ulRet;
        }

        /// <summary>
        /// プロパティ「デバイスアイテムサイズ」をデバイスアイテムのサイズを返します
        /// </summary>
        /// <returns>デバイスアイテムサイズ</returns>
        /// <remarks>作成不要</remarks>
        protected virtual ushort DeviceItemSize()
        {
            // Reads the property with a 16-character buffer and parses it as a decimal byte, so
            // sizes run from 0 to 255. A missing property makes ToString throw
            // NullReferenceException, and non-numeric text throws FormatException; both reach the
            // caller.
            return System.Convert.ToByte(this["deviceitemsize", 16].ToString(), 10);
        }

        /// <summary>
        /// API IDeviceItemToString専用の領域を作成するためのサイズ指定  デフォルト32バイト
        /// </summary>
        /// <param name="usSize">指定サイズ(Byte)/param>
        /// <returns></returns>
        /// <remarks>作成不要</remarks>
        public virtual void SetDeviceStringSize(ushort usSize)
        {
            // Only affects the buffers created by later DeviceItemToString calls.
            m_usDeviceStringSize = usSize;
        }

        /// <summary>
        /// API IDeviceItemToString専用の領域を作成するためのサイズ取得
        /// </summary>
        /// <param name=>DeviceStringSize</param>
        /// <returns>作成不要</returns>
        protected virtual ushort DeviceStringSize()
        {
            return m_usDeviceStringSize;
        }

        /// <summary>
        /// 【偶数ワード】デバイスアイテムがシステムアドレスか否かを判別
        /// </summary>
        /// <param name="DeviceItem">デバイスアイテムの参照ポインタ</param>
        /// <returns>True:システムアドレス
        ///              False:ユーザアドレス / 異常時（システムアドレスでないと判御）</returns>
        /// <remarks>作成不要</remarks>
        public virtual bool IsSystemDeviceItem(byte[] DeviceItem)
        {

            UInt16 usModel;
            try
            {
                // The model comes from the "dev,model" property. Convert.ToUInt16 turns a null
                // property into 0; text that is not a number, or that exceeds 65535, throws and is
                // reported as false.
                usModel = System.Convert.ToUInt16(this["dev,model"]);

            }
            catch
            {
                return false;
            }

            return IsSystemDeviceItem(usModel, DeviceItem);
        }

        /// <summary>
        /// 同上
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">デバイスアイテムの参照ポインタ</param>
        /// <returns></returns>
        public virtual unsafe bool IsSystemDeviceItem(ushort Model, byte[] DeviceItem)
        {
            fixed (byte* DeviceItemSt = DeviceItem)
            {
                // The module function returns 0 for a system address, so the result is turned into
                // true here.
                return ((uint)m_mod.GetMethod("IsSystemDeviceItem_UINT32").Invoke(null, new object[]{
                m_h,
                Model,
                (IntPtr)DeviceItemSt })) == 0;

            }
        }

        /// <summary>
        /// デバイスアイテムをSoftPLCでの文字列表現に変換
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">DeviceItemの参照ポインタ</param>
        /// <param name="DeviceAddr">デバイスアドレスの文字列表現領域へのポインタ</param>
        /// <param name="IsBit">False:WORD型をBIT型の文字列表現に変換しない。ビットサイズのアクセスが不可能なデバイスをBIT文字列表現が指定された場合、エラーとしてデバイスに対応したビットポジションを削除して文字列表現を返す
        ///                     True:ビットサイズアクセス可能デバイスはデバイスアイテムのサイズに合わせて文字列表現を返す</param>
        /// <returns></returns>
        /// <remarks>作成不要</remarks>
        public virtual unsafe uint DeviceItemToString
            (ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit)
        {
            // The buffer capacity is DeviceStringSize(), and twice that value is passed as the
            // size argument, so 32 gives 64. Values above 32767 wrap when cast to ushort.
            ushort usStringSize = DeviceStringSize();
            fixed (byte* DeviceItemSt = DeviceItem)
            {
                StringBuilder sbDeviceAddr = new StringBuilder(usStringSize);
                uint ulRet = (uint)m_mod.GetMethod("DeviceItemToString").Invoke(null, new object[]{
                    m_h,
                    Model,
                    (IntPtr)DeviceItemSt,
                    sbDeviceAddr,
                    (ushort)(usStringSize * 2),
                    IsBit
                });
                DeviceAddr = sbDeviceAddr.ToString();
                return ulRet;
            }
        }

        /// <summary>
        /// デバイスアイテムにオフセット加算したデバイスアイテムを返す
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItemSrc">デバイスアイテムの参照ポインタ</param>
        /// <param name="lOffset">オフセット値</param>
        /// <param name="DeviceItemDst">オフセット値が加算されたデバイスアイテム</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual unsafe uint GetDeviceItemFromOffset(ushort Model, byte[] DeviceItemSrc,
            int lOffset, out byte[] DeviceItemDst, byte AccessSize)
        {
            // The destination is a fresh array of the device item size, while the source array is
            // passed as given.
            ushort usSize = DeviceItemSize();
            DeviceItemDst = new byte[usSize];

            uint ulRet;
            fixed (byte* DeviceItemStSrc = DeviceItemSrc)
            {
                fixed (byte* DeviceItemStDst = DeviceItemDst)
                {
                    ulRet = (uint)m_mod.GetMethod("GetDeviceItemFromOffset").Invoke(null,
                    new object[] {
                        m_h,
                        Model,
                        (IntPtr)DeviceItemStSrc,
                        lOffset,
                        (IntPtr)DeviceItemStDst,
                        usSize,
                        AccessSize
                    });
                }
            }
            return ulRet;
        }

        /// <summary>
        /// デバイスアイテムのアドレスの中から開始アドレスを取得する
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem1">デバイスアイテム構造体へのポインタ</param>
        /// <param name="DeviceItem2">開始アドレスのみのデバイスアイテム構造体へのポインタ</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        /// <remarks>アドレス登録を行う際、デバイスアドレスの入力開始アドレスを決定する際に使用して下さい。
        ///          AccessSizeは入力値が使用されますので、規定値は使用しないで下さい。</remarks>
        public virtual unsafe uint GetFirstAddress(ushort Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize)
        {
            // The input item is pinned, and a new array of the device item size receives the start
            // address written by the module.
            ushort usSize = DeviceItemSize();
            DeviceItem2 = new byte[usSize];

            uint ulRet;
            fixed (byte* DeviceItemSt = DeviceItem1)
            {
                fixed (byte* DeviceItemStFirst = DeviceItem2)
                {
                    ulRet = (uint)m_mod.GetMethod("GetFirstAddress").Invoke(null,
                    new object[] {
                        m_h,
                        Model,
                        (IntPtr)DeviceItemSt,
                        (IntPtr)DeviceItemStFirst,
                        AccessSize
                    });
                }
            }
            return ulRet;
        }

        /// <summary>
        /// DeviceItem2がシステムエリアの場合は、システムエリアに属するデバイスアドレスの最大値に置き換える
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem1">デバイスアイテム構造体へのポインタ</param>
        /// <param name="DeviceItem2">置換対象デバイスアイテム(ユーザーエリア、機種別システムエリア)</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        /// <remarks>アドレス登録を行う際、デバイスアドレスの入力開始アドレスを決定する際に使用して下さい。
        ///          AccessSizeは入力値が使用されますので、規定値は使用しないで下さい。</remarks>
        public virtual unsafe uint GetLastAddress(ushort Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize)
        {
            // Works like GetFirstAddress, except that the module's GetLastAddress fills the new
            // array.
            ushort usSize = DeviceItemSize();
            DeviceItem2 = new byte[usSize];

            uint ulRet;

            fixed (byte* DeviceItemSt = DeviceItem1)
            {
                fixed (byte* DeviceItemStLast = DeviceItem2)
                {
                    ulRet = (uint)m_mod.GetMethod("GetLastAddress").Invoke(null,
                        new object[] {
                            m_h,
                            Model,
                            (IntPtr)DeviceItemSt,
                            (IntPtr)DeviceItemStLast,
                            AccessSize
                        });
                }
            }
            return ulRet;
        }

        /// <summary>
        /// DeviceItem1とDeviceItem2が同じデバイスタイプか否かを判定
        /// </summary>
        /// <param name="DeviceItem1">デバイスアイテム構造体へのポインタ</param>
        /// <param name="DeviceItem2">デバイスアイテム構造体へのポインタ</param>
        /// <returns>True:同じデバイスタイプ
        ///         False:違うデバイスタイプ</returns>
        /// <remarks>作成不要</remarks>
        public virtual bool IsSameDeviceType(byte[] DeviceItem1, byte[] DeviceItem2)
        {

            UInt16 usModel;
            try
            {
                // The model comes from "dev,model", as in IsSystemDeviceItem, and a parse failure
                // returns false.
                usModel = System.Convert.ToUInt16(this["dev,model"]);
            }
            catch
            {
                return false;
            }

            return IsSameDeviceType(usModel, DeviceItem1, DeviceItem2);
        }

        public virtual unsafe bool IsSameDeviceType(ushort Model, byte[] DeviceItem1, byte[] DeviceItem2)
        {
            fixed (byte* DeviceItemSt1 = DeviceItem1)
            {
                fixed (byte* DeviceItemSt = DeviceItem2)
                {
                    // A 0 result from the module means the two items have the same device type.
                    return ((uint)m_mod.GetMethod("IsSameDeviceType_UINT32").Invoke(null, new object[]{
                        m_h,
                        Model,
                        (IntPtr)DeviceItemSt1,
                        (IntPtr)DeviceItemSt })) == 0;

                }
            }


        }

        /// <summary>
        /// デバイスアイテムを比較し、lOffsetが正ならばDeviceItem1にlOffsetだけ進んだアドレスが、
        /// DeviceItem1と同じデバイスタイプで、lOffsetが負ならばDeviceItem1にlOffsetだけ戻ったアドレスが
        /// 一致しているかを調べる
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem1">デバイスアイテム構造体へのポインタ</param>
        /// <param name="DeviceItem2">デバイスアイテム構造体へのポインタ</param>
        /// <param name="Offset">オフセット値へのポインタ</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual unsafe uint CompareDeviceItem(ushort Model, byte[] DeviceItem1, 
            byte[] DeviceItem2, out long Offset, byte AccessSize)
        {
            fixed (byte* DeviceItemSt1 = DeviceItem1)
            {
                fixed (byte* DeviceItemSt = DeviceItem2)
                {
                    // The module writes the offset through the pinned out parameter; the returned
                    // uint is the module's status.
                    fixed (long* plOffset = &Offset)
                    {
                        return (uint)m_mod.GetMethod("CompareDeviceItem").Invoke(null, new object[]{
                        m_h,
                        Model,
                        (IntPtr)DeviceItemSt1,
                        (IntPtr)DeviceItemSt,
                        (IntPtr)plOffset,
                        AccessSize
                    });

                    }
                }

            }


        }

        /// <summary>
        /// デバイスアイテムを配列化したもの(配列状構造体)を返す
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">デバイスアイテム構造体へのポインタ</param>
        /// <param name="ItemCount">デバイスアイテムの数</param>
        /// <param name="DeviceItems">デバイスアイテム構造体配列へのポインタ</param>
        /// <param name="Interval">配列間隔</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual unsafe uint GetDeviceItemArray(ushort Model, byte[] DeviceItem, uint ItemCount, 
            out byte[] DeviceItems, ushort Interval, byte AccessSize)
        {
            ushort usSize = DeviceItemSize();
            // One block of the device item size is reserved per requested item. For example, a
            // size of 16 and an ItemCount of 10 give 160 bytes, which is also the size passed on.
            DeviceItems = new byte[usSize * ItemCount];

            uint ulRet;
            fixed (byte* DeviceItemSt = DeviceItem)
            {
                fixed (byte* DeviceItemStArray = DeviceItems)
                {
                    ulRet = (uint)m_mod.GetMethod("GetDeviceItemArray").Invoke(null, new object[] {
                            m_h,
                            Model,
                            (IntPtr)DeviceItemSt,
                            ItemCount,
                            (IntPtr)DeviceItemStArray,
                            usSize*ItemCount,
                            Interval,
                            AccessSize
                    });
                }
            }
            return ulRet;
        }

        /// <summary>
        /// デバイスマップのヘッダ要素を取得する
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItemType">基準デバイスアイテム構造体へのポインタ</param>
        /// <param name="DeviceAddress">デバイスアドレスヘッダ領域へのポインタ</param>
        /// <param name="Column">カラムのヘッダ値を格納する領域へのポインタ</param>
        /// <param name="Row">取得したデバイス行数へのポインタ</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual unsafe uint GetDeviceMapHeader
                (ushort Model, byte[] DeviceItemType, out String DeviceAddress, out String[] Column, out UInt32 Row, byte AccessSize)
        {
            // Outputs are set first, so an early return after a failed size query leaves Row at 0
            // and both strings null.
            Row = 0;
            DeviceAddress = null;
            Column = null;
            uint ulRet = 0;

            fixed (byte* ulDeviceItemType = DeviceItemType)
            {
                ushort usDeviceAddressSize = 0;
                ushort usColumnSize = 0;
                byte uBdMapGrpSize = 0;

                // Two-step call: the module first reports the lengths of the address text and of
                // the column header text, then the second call fills buffers of those sizes.
                ulRet = (UInt32)m_mod.GetMethod("GetDeviceMapHeaderSize").Invoke(null, new object[]{
                    m_h,
                    Model,
                    (IntPtr)ulDeviceItemType,
                    (IntPtr)(&usDeviceAddressSize),
                    (IntPtr)(&usColumnSize),
                    AccessSize,
                    uBdMapGrpSize       // 未使用
                });

                if (ulRet != 0)
                {
                    return ulRet;
                }

                fixed (UInt32* ulRow = &Row)
                {
                    StringBuilder sbDeviceAddress = new StringBuilder(usDeviceAddressSize);
                    StringBuilder sbColumn = new StringBuilder(usColumnSize);
                    ulRet = (UInt32)m_mod.GetMethod("GetDeviceMapHeader").Invoke(null, new object[]{
                        m_h,
                        Model,
                        (IntPtr)ulDeviceItemType,
                        sbDeviceAddress,
                        usDeviceAddressSize,
                        sbColumn,
                        usColumnSize,
                        (IntPtr)ulRow,
                        AccessSize,
                        uBdMapGrpSize       // 未使用
                    });

                    DeviceAddress = sbDeviceAddress.ToString();

                    // The column headers arrive as one CSV line, which CsvRecord splits into the
                    // array returned in Column.
                    EditDriver.CsvRecord record = new EditDriver.CsvRecord(sbColumn.ToString());
                    Column = record.Cols;
                }
            }

            return ulRet;
        }

        /// <summary>
        /// デバイスマップのビットデータの取得を行う
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">DeviceItem対象デバイスアイテム構造体へのポインタ</param>
        /// <param name="StartLen">対象ビットコード開始位置+オフセット値(CXの場合は）＝セルサイズ＝項目ヘッダのレングス値</param>
        /// <param name="LineLen">マップビットパターンのビット列数+ラインビット列数(短縮＝１)</param>
        /// <param name="LineBitMap">ビットパターンを格納する領域のポインタ</param>
        /// <param name="Row">各行の項目ヘッダ値を格納する領域へのポインタ</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual uint GetDeviceBitMap(
                                ushort Model,
                                Byte[] DeviceItemType,
                                UInt32 StartLen,
                                UInt32 LineLen,
                                out UInt64[] LineBitMap,
                                out String[] Row,
                                byte AccessSize
                            )
        {
            // Uses the default header length COM_ED_MAX_HEAD_LEN of 19 characters per row header.
            return GetDeviceBitMap(Model, DeviceItemType, StartLen, LineLen, out LineBitMap, out Row, AccessSize, COM_ED_MAX_HEAD_LEN);
        }

        /// <summary>
        /// デバイスマップのビットデータの取得を行う(ヘッダサイズ変更用・使っている場所CJ?の機種)
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">DeviceItem対象デバイスアイテム構造体へのポインタ</param>
        /// <param name="StartLen">対象ビットコード開始位置+オフセット値(CXの場合は）＝セルサイズ＝項目ヘッダのレングス値</param>
        /// <param name="LineLen">マップビットパターンのビット列数+ラインビット列数(短縮＝１)</param>
        /// <param name="LineBitMap">ビットパターンを格納する領域のポインタ</param>
        /// <param name="Row">各行の項目ヘッダ値を格納する領域へのポインタ</param>
        /// <param name="AccessSize">機種でサポートしている最小アクセス単位
        ///                          (float,longアクセスの場合の値とは限らない)(CPU15なら4，それ以外は2)</param>
        /// <returns></returns>
        public virtual unsafe uint GetDeviceBitMap(
                                ushort Model,
                                Byte[] DeviceItemType,
                                UInt32 StartLen,
                                UInt32 LineLen,
                                out UInt64[] LineBitMap,
                                out String[] Row,
                                byte AccessSize,
                                UInt32 MaxHeadLength                    // ヘッダサイズ指定
                            )
        {
            // When no lines are requested, both outputs are null and the status is 0, without
            // calling the module.
            if (LineLen == 0)
            {
                LineBitMap = null;
                Row = null;
                return 0;
            }
            uint ulRet = 0;

            // One UInt64 per requested line; each module call writes its chunk at the offset
            // already filled.
            LineBitMap = new UInt64[LineLen];

            // Lines are fetched in chunks so that the header buffer size, lines × (MaxHeadLength +
            // 1), fits the ushort argument. With 19 that is 65535 / 20 = 3276 lines per call,
            // reduced to LineLen when fewer are needed.
            UInt32 nPossible = 65535 / (MaxHeadLength + 1);     // WORD->UInt32
            if (nPossible > LineLen)
            {
                nPossible = LineLen;                                                          // nPossibleは、１度に操作できる列数
            }

            fixed (byte* ulDeviceItemType = DeviceItemType)
            {
                fixed (UInt64* pLineBitMap = LineBitMap)
                {
                    // One builder is reused for every chunk and is sized for the largest chunk.
                    StringBuilder sbRow = new StringBuilder((int)nPossible * (int)(MaxHeadLength + 1));

                    EditDriver.CsvRecord record = new EditDriver.CsvRecord();
                    byte uBdMapGrpSize = 0;

                    // record.GetCols() counts the row headers collected so far and serves as the
                    // progress counter. The loop advances only by the number of headers each call
                    // returns.
                    while (record.GetCols() < LineLen)
                    {

                        // Takes the remaining lines or nPossible, whichever is smaller; for
                        // example, LineLen 5000 with 3276 per call gives chunks of 3276 and 1724.
                        uint usLineSize = (LineLen - (uint)record.GetCols()) >= nPossible ? nPossible : (uint)(LineLen - record.GetCols());
                        ushort usHeaderSize = (ushort)(usLineSize * (MaxHeadLength + 1));

                        //ドライバメッセージ
                        ulRet = (UInt32)m_mod.GetMethod("GetDeviceBitMap").Invoke(null, new object[]{
                            m_h,
                            Model,
                            (IntPtr)ulDeviceItemType,
                            (UInt32)(StartLen + record.GetCols()),
                            usLineSize,
                            (IntPtr)(pLineBitMap + record.GetCols()),
                            sbRow,
                            usHeaderSize,   // ヘッダ値の要素数  = パターン数 × (ヘッダ足し算値+終端記号)
                            AccessSize,
                            uBdMapGrpSize             //未使用
                        });

                        // A failing chunk stops the loop. Row then holds the headers of the chunks
                        // already read, LineBitMap keeps the words already written, and the
                        // failure status is returned.
                        if (ulRet != 0)
                        {
                            break;
                        }

                        // Appending the chunk's headers advances GetCols(), which moves both the
                        // start line and the write offset into LineBitMap for the next call.
                        record.AddRecord(sbRow.ToString());
                    }

                    Row = record.Cols;
                }

                return ulRet;
            }
        }

        /// <summary>
        /// 位置を指定して、デバイスアイテムを作成する
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItemType">基準デバイスアイテム</param>
        /// <param name="Column">登録項目の列位置</param>
        /// <param name="Row">登録項目の行位置</param>
        /// <param name="DeviceItem">生成デバイスアイテムオブジェクト</param>
        /// <param name="AccessSize">機種の最小アクセス単位</param>
        /// <returns>0:正常
        ///                 非0:エラー</returns>
        public virtual unsafe uint DeviceMapToDeviceItem(
            ushort Model,
            Byte[] DeviceItemType,
            UInt32 Column,
            UInt32 Row,
            out Byte[] DeviceItem,
            byte AccessSize)
        {
            // DeviceItemSize() is read here and again for the size argument, so the property is
            // queried twice.
            DeviceItem = new Byte[DeviceItemSize()];

            uint ulRet;

            fixed (byte* ulDeviceItemType = DeviceItemType)
            {
                fixed (byte* ulDeviceItem = DeviceItem)
                {
                    byte uBdMapGrpSize = 0;
                    ulRet = (UInt32)m_mod.GetMethod("DeviceMapToDeviceItem").Invoke(null, new object[]{
                        m_h,
                        Model,
                        (IntPtr)ulDeviceItemType,
                        Column,
                        Row,
                        (IntPtr)ulDeviceItem,
                        DeviceItemSize(),
                        AccessSize,
                        uBdMapGrpSize      // 未使用
                    });
                    return ulRet;
                }
            }
        }

        /// <summary>
        /// デバイスアイテムを位置変換する
        /// </summary>
        /// <param name="Model">機種</param>
        /// <param name="DeviceItem">中定義化するデバイスアイテム</param>
        /// <param name="Column">変換後のデバイスアドレスレングス値</param>
        /// <param name="Row">変換後のデバイスアドレスロウ値</param>
        /// <param name="AccessSize">機種の最小アクセス単位</param>
        /// <returns>0:正常
        ///                 非0:エラー</returns>
        public virtual unsafe uint DeviceItemToDeviceMap(
                ushort Model,
                Byte[] DeviceItem,
                out UInt32 Column,
                out UInt32 Row,
                byte AccessSize)
        {
            uint ulRet;

            // Column and Row are written by the module through pinned out parameters.
            fixed (byte* ulDeviceItem = DeviceItem)
            {
                fixed (UInt32* ulColumn = &Column)
                {
                    fixed (UInt32* ulRow = &Row)
                    {
                        byte uBdMapGrpSize = 0;
                        ulRet = (UInt32)m_mod.GetMethod("DeviceItemToDeviceMap").Invoke(null, new object[]{
                            m_h,
                            Model,
                            (IntPtr)ulDeviceItem,
                            (IntPtr)ulColumn,
                            (IntPtr)ulRow,
                            AccessSize,
                            uBdMapGrpSize
                        });
                    }
                }
            }
            return ulRet;
        }

        public virtual unsafe uint GetPropertySize(string Key, out ushort Valsize)
        {

            // Set to 0 before pinning, so the caller gets 0 when the module writes nothing.
            Valsize = 0;

            fixed (ushort* pusValsize = &Valsize)
            {
                return (uint)m_mod.GetMethod("GetPropertySize").Invoke(null, new object[]{
                    m_h,
                    Key,
                    (IntPtr)pusValsize
                });
            }
        }

        public virtual uint InQuiry(string Key)
        {
            // Returns the module's status for the key unchanged.
            return (uint)m_mod.GetMethod("InQuiry").Invoke(null, new object[]{
                                                                            m_h,
                                                                            Key
                                                                        });
        }

        #region 拡張ファイル機能

        /// <summary>
        /// 拡張ファイルへの書込み
        /// </summary>
        /// <param name="usModel">常駐化する機種名(PHLDT / PHLDF / WTHR / PEWT / SEQ3M / BACNBBMD)</param>
        /// <param name="ulSize">常駐化するサイズ 0:全削除</param>
        /// <param name="ExtFileData">常駐化する情報</param>
        /// <returns>0:正常
        ///                 非0:エラー</returns>
        /// <remarks>作成不要</remarks>
        public virtual unsafe uint SetExtFileData(
            UInt16 usModel,
            out UInt64 ulSize,
            Byte[] ExtFileData)
        {

            // The size passed in is the array length, or 0 for null. Pinning a null array yields a
            // null pointer, and the summary describes size 0 as the delete-all case.
            if (ExtFileData == null)
            {
                ulSize = 0;
            }
            else
            {
                ulSize = (UInt64)ExtFileData.Length;
            }


            UInt32 ulRet;
            fixed (byte* pExtFile = ExtFileData)
            {
                fixed (UInt64* pulSize = &ulSize)
                {

                    // The size goes by pointer, so the module may change ulSize before the method
                    // returns.
                    ulRet = (UInt32)m_mod.GetMethod("SetExtFileData").Invoke(null, new object[]{
                                                                m_h,
                                                                usModel,
                                                                (IntPtr)pulSize,
                                                                (IntPtr)pExtFile
                                                                });


                }
            }
            return ulRet;
        }

        /// <summary>
        /// 拡張ファイルからの読込み
        /// </summary>
        /// <param name="usModel">常駐化する機種名(PHLDT / PHLDF / WTHR / PEWT / SEQ3M / BACNBBMD)</param>
        /// <param name="ulSize">常駐している情報のサイズ 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <param name="ExtFileData">常駐化している情報 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <returns>0:正常
        ///               非0:エラー</returns>
        public virtual unsafe uint GetExtFileData(
            UInt16 usModel,
            out UInt64 ulSize,
            out Byte[] ExtFileData)
        {
            // A work buffer of 33946106 bytes is allocated on every call, and the module writes
            // the data and its size into it. The result is then trimmed to ulSize bytes; an ulSize
            // larger than the buffer makes Array.Copy throw.
            byte[] workExtFileData = new Byte[33946106]; // ファイルサイズの最大値
            uint ulRet;
            fixed (UInt64* pulSize = &ulSize)
            {
                fixed (byte* pExtFile = workExtFileData)
                {

                    ulRet = (UInt32)m_mod.GetMethod("GetExtFileData").Invoke(null, new object[]{
                                                                m_h,
                                                                usModel,
                                                                (IntPtr)pulSize,
                                                                (IntPtr)pExtFile
                                                                });
                }
            }
            ExtFileData = new Byte[ulSize];
            Array.Copy(workExtFileData, 0, ExtFileData, 0, (int)ulSize);
            return ulRet;
        }

        /// <summary>
        /// 拡張フォルダのブラウズ
        /// </summary>
        /// <param name="usModel">常駐化する機種名(PHLDT / PHLDF / WTHR / PEWT / SEQ3M / BACNBBMD)</param>
        /// <param name="ulSize">常駐化している情報のサイズ 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <param name="ExtFileData">常駐化している情報 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <returns>0:正常
        ///               非0:エラー</returns>
        public virtual unsafe uint BrowsExtFileData(
            UInt16 usModel,
            out UInt64 ulSize,
            out Byte[] ExtFileData)
        {
            // Uses the same buffer-and-trim scheme as GetExtFileData.
            byte[] workExtFileData = new Byte[33946106]; // ファイルサイズの最大値
            uint ulRet;
            fixed (UInt64* pulSize = &ulSize)
            {
                fixed (byte* pExtFile = workExtFileData)
                {

                    ulRet = (UInt32)m_mod.GetMethod("BrowsExtFileData").Invoke(null, new object[]{
                                                                m_h,
                                                                usModel,
                                                                (IntPtr)pulSize,
                                                                (IntPtr)pExtFile
                                                                });
                }
            }
            ExtFileData = new Byte[ulSize];
            Array.Copy(workExtFileData, 0, ExtFileData, 0, (int)ulSize);
            return ulRet;
        }

        /// <summary>
        /// 拡張ファイルのアーカイブ(圧縮・解凍)
        /// </summary>
        /// <param name="usComm">daikenexecution:拡張フォルダの圧縮
        ///                          daikentemppath: 一時フォルダを取得する
        ///                          daikenexportpath:エクスポートフォルダを取得する
        ///                          daikenimportpath: インポートフォルダを取得する
        ///                          daikenlogpath: ログフォルダを取得する
        ///                          daikentestpath: テストフォルダを取得する
        /// </param>
        /// <param name="ulSize">常駐している情報のサイズ 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <param name="ExtFileData">null時:アーカイブ
        ///                                に                時:アンアーカイブ
        ///                                以外          時:処理終了時、daikenexecutionの場合はファイル名
        ///                                                        daikentemppathの場合はパス、
        ///                                                        それ以外はマルチバイト結果を格納する領域
        /// </param>
        /// <returns>0:正常
        ///                 非0:エラー</returns>
        public virtual unsafe uint ArchiveExtFile(
           UInt16 usComm,
           out UInt64 ulSize,
           Byte[] ExtFileData)
        {
            uint ulRet;
            // Without data, the null array reference itself is passed, instead of a pinned
            // pointer.
            if (ExtFileData == null)
            {
                fixed (UInt64* pulSize = &ulSize)
                {
                    ulRet = (UInt32)m_mod.GetMethod("ArchiveExtFile").Invoke(null, new object[]{
                                                                m_h,
                                                                usComm,
                                                                (IntPtr)pulSize,
                                                                ExtFileData
                                                                });
                }
            }
            else
            {
                // With data, the array is pinned and its address passed; in both branches ulSize
                // gets its value only from the module.
                fixed (byte* pExtFile = ExtFileData)
                {
                    fixed (UInt64* pulSize = &ulSize)
                    {
                        ulRet = (UInt32)m_mod.GetMethod("ArchiveExtFile").Invoke(null, new object[]{
                                                                m_h,
                                                                usComm,
                                                                (IntPtr)pulSize,
                                                                (IntPtr)pExtFile
                                                                });
                    }
                }

            }
            return ulRet;
        }

        /// <summary>
        /// 拡張ファイルのアーカイブ取得データ判定
        /// </summary>
        /// <param name="usComm">daikenexecution:拡張フォルダの圧縮
        ///                           daikentemppath: 一時フォルダを取得する
        ///                           daikenexportpath:エクスポートフォルダを取得する
        ///                           daikenimportpath: インポートフォルダを取得する
        ///                           daikenlogpath: ログフォルダを取得する
        ///                           daikentestpath: テストフォルダを取得する</param>
        /// <param name="ulSize">常駐している情報のサイズ 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <param name="ExtFileData">常駐化している情報 内部で確保した領域からコピーしているようコール側で領域確保が必要</param>
        /// <returns>0:正常
        ///               非0:エラー</returns>
        public virtual unsafe uint ArchiveExtFile(
            UInt16 usComm,
            out UInt64 ulSize,
            out Byte[] ExtFileData)
        {
            // This overload returns data and uses the same buffer-and-trim scheme as
            // GetExtFileData.
            byte[] workExtFileData = new Byte[33946106]; // ファイルサイズの最大値
            uint ulRet;
            fixed (UInt64* pulSize = &ulSize)
            {
                fixed (byte* pExtFile = workExtFileData)
                {

                    ulRet = (UInt32)m_mod.GetMethod("ArchiveExtFile").Invoke(null, new object[]{
                                                                m_h,
                                                                usComm,
                                                                (IntPtr)pulSize,
                                                                (IntPtr)pExtFile
                                                                });
                }
            }
            ExtFileData = new Byte[ulSize];
            Array.Copy(workExtFileData, 0, ExtFileData, 0, (int)ulSize);
            return ulRet;
        }

        #endregion

        #endregion // end of Override from IDriverAPIs

        #region preivate member valiable and subprogram
        /// <summary>コピーデータのヘッダ</summary>
        private const string CONST_HEADER = "OMR_ETIP";
        /// <summary>
        /// Driver API instance resolved for each record in MergeExtraSoftPLCInfo to read the
        /// array-start property.
        /// </summary>
        private IDriverAPIs m_api;
        /// <summary>
        /// Module whose global methods every API call invokes; CreateDriver sets it.
        /// </summary>
        private ModuleBuilder m_mod;
        /// <summary>
        /// Handle written by the module during CreateDriver and passed first to every later call.
        /// </summary>
        private uint m_h;
        /// <summary>
        /// Capacity of the key and connect-type buffers; it starts at 4096 and only grows.
        /// </summary>
        private ushort m_usStringMaxSize;
        /// <summary>ヘッダ</summary>
        private const UInt32 COM_ED_MAX_HEAD_LEN = 19;
        #endregion // end of preivate member valiable and subprogram

        /// <summary>
        /// Flat copy of a tag entry with a fixed binary layout. A 24-byte header of twelve
        /// big-endian UInt16 values comes first: three string byte lengths, array count, second and
        /// third dimension, three array starts, data type, value kind and CX link. Then come the
        /// tag name, address and comment as UTF-16LE, and one byte for the struct-array flag.
        /// GetByteData writes and the byte constructor reads exactly this order.
        /// </summary>
        public class TagEntryCopy
        {
            /// <summary>
            /// The three lengths are byte counts at two bytes per UTF-16 code unit, not character
            /// counts.
            /// </summary>
            public UInt16 m_usTagNameLength;
            public UInt16 m_usAddressLength;
            public UInt16 m_usCommentLength;
            public UInt16 m_eDataType = (UInt16)DATA_TYPE.OMR_ETIP_EN_MODEL_CJ2_COMMENT;
            public UInt16 m_usArrayCnt;
            public UInt16 m_usArrayDim2;
            public UInt16 m_usArrayDim3;
            public UInt16 m_usArrayStart1;
            public UInt16 m_usArrayStart2;
            public UInt16 m_usArrayStart3;
            public VAL_KIND m_eValKind = VAL_KIND.PUBLIC;
            public bool m_usStructArray = false;
            public string m_strTagName = String.Empty;
            public string m_strAddress = String.Empty;
            public string m_strComment = String.Empty;
            public CX_LINK m_eCXLink;

            /// <summary>
            /// Twelve UInt16 fields of 2 bytes each.
            /// </summary>
            private const UInt16 HeaderLength = 24;
            public TagEntryCopy(TagEntry value)
            {
                // A missing or empty name throws, since both the hashtable key and the stream's
                // length check rely on a name.
                if (((value == null) || (value.TagName == null) || (value.TagName == String.Empty)))
                {
                    throw new Exception();
                }

                this.m_strTagName = value.TagName;
                // Address and comment may be null; the field then holds null and its length stays
                // 0, and GetByteData treats null as an empty string when concatenating.
                this.m_strAddress = value.Address;
                this.m_strComment = value.Comment;
                this.m_usArrayCnt = value.ArrayCnt;
                this.m_usArrayDim2 = value.ArrayDim2;
                this.m_usArrayDim3 = value.ArrayDim3;
                this.m_usArrayStart1 = value.ArrayStart1;
                this.m_usArrayStart2 = value.ArrayStart2;
                this.m_usArrayStart3 = value.ArrayStart3;
                this.m_usStructArray = value.StructArray;
                this.m_eDataType = value.DataType;
                this.m_eValKind = value.ValKind;
                this.m_eCXLink = value.CXLink;
                // Example: the name "Motor" has 5 characters and is stored as 10 bytes. Names
                // longer than 32767 characters wrap when cast to ushort.
                this.m_usTagNameLength = (ushort)(this.m_strTagName.Length * 2);

                if (this.m_strAddress != null)
                {
                    this.m_usAddressLength = (ushort)(this.m_strAddress.Length * 2);
                }
                if (this.m_strComment != null)
                {
                    this.m_usCommentLength = (ushort)(this.m_strComment.Length * 2);
                }
            }

            /// <summary>
            /// byte[]からTagEntryCopyの作成
            /// </summary>
            /// <param name="value">TagEntryデータが格納されているbyte配列</param>
            /// <param name="startIndex">読み出し開始位置</param>
            /// <param name="length">byte配列のサイズ</param>
            public TagEntryCopy(byte[] value, int startIndex, int length)
            {
                // Rejects null input, a length that does not exceed the 24-byte header, and a
                // startIndex + length that stops short of the array end. Callers pass the number
                // of bytes remaining to the end.
                if (value == null || length <= HeaderLength || startIndex + length < value.Length)
                {
                    throw new Exception();
                }

                int idx = startIndex;
                UInt16 i2 = 0;
                UInt16 us = 0;

                // Each field is read high byte first; for example, 0x00 0x0A reads as 10.
                us = (ushort)(((value[idx++] << 8))); // High point
                us += value[idx++];                           // Low point
                this.m_usTagNameLength = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usAddressLength = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usCommentLength = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayCnt = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayDim2 = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayDim3 = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayStart1 = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayStart2 = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_usArrayStart3 = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_eDataType = us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_eValKind = (VAL_KIND)us;

                us = (ushort)(((value[idx++] << 8)));
                us += value[idx++];
                this.m_eCXLink = (CX_LINK)us;

                // A zero name length, or string lengths that do not fit in length minus the
                // header, throw before any string is read.
                if ((this.m_usTagNameLength <= 0) || ((HeaderLength + this.m_usTagNameLength + this.m_usAddressLength + this.m_usCommentLength) > length))
                {
                    throw new Exception();
                }

                byte[] bytes = null;
                Encoding enc = Encoding.Unicode;
                bytes = new byte[this.m_usTagNameLength];
                i2 = 0;

                for (i2 = 0; i2 < this.m_usTagNameLength; i2++)
                {
                    bytes[i2] = value[idx++];
                }

                // Strings are decoded as UTF-16LE; a zero-length address or comment keeps its
                // String.Empty default.
                this.m_strTagName = enc.GetString(bytes);

                if (this.m_usAddressLength > 0)
                {
                    bytes = new byte[this.m_usAddressLength];
                    i2 = 0;

                    for (i2 = 0; i2 < this.m_usAddressLength; i2++)
                    {
                        bytes[i2] = value[idx++];
                    }

                    this.m_strAddress = enc.GetString(bytes);
                }
                if (this.m_usCommentLength > 0)
                {
                    bytes = new byte[this.m_usCommentLength];
                    i2 = 0;

                    for (i2 = 0; i2 < this.m_usCommentLength; i2++)
                    {
                        bytes[i2] = value[idx++];
                    }
                    this.m_strComment = enc.GetString(bytes);
                }
                // The last byte is the struct-array flag, and any nonzero value reads as true.
                us = value[idx++];
                this.m_usStructArray = Convert.ToBoolean(us);
            }

            /// <summary>
            /// TagEntryCopyの要素数を取得
            /// </summary>
            public int GetByteSize()
            {
                // Header, plus the three string byte lengths, plus 1 flag byte. For example, name
                // "AB", address "D0" and no comment give 24 + 4 + 4 + 0 + 1 = 33.
                return HeaderLength + this.m_usTagNameLength + this.m_usAddressLength + this.m_usCommentLength + 1;
            }

            /// <summary>
            /// TagEntryCopyからbyte配列のに変換
            /// </summary>
            /// <param name="Data"></param>
            public void GetByteData(out byte[] Data)
            {
                Data = null;
                int i = 0;
                int pDst = 0;
                byte[] entryBytes = null;
                Encoding enc = Encoding.Unicode;

                // Allocated at GetByteSize, so the writes below fill it exactly when the stored
                // lengths match the strings.
                Data = new byte[this.GetByteSize()];

                Data[pDst++] = (byte)((this.m_usTagNameLength & 0xff00) >> 8);          // hi bit
                Data[pDst++] = (byte)(this.m_usTagNameLength & 0x00ff);                // low bit

                Data[pDst++] = (byte)((this.m_usAddressLength & 0xff00) >> 8);         // hi bit
                Data[pDst++] = (byte)(this.m_usAddressLength & 0x00ff);                 // low bit

                Data[pDst++] = (byte)((this.m_usCommentLength & 0xff00) >> 8);              // hi bit
                Data[pDst++] = (byte)(this.m_usCommentLength & 0x00ff);                   // low bit

                Data[pDst++] = (byte)((this.m_usArrayCnt & 0xff00) >> 8);           // hi bit
                Data[pDst++] = (byte)(this.m_usArrayCnt & 0x00ff);                  // low bit

                Data[pDst++] = (byte)((this.m_usArrayDim2 & 0xff00) >> 8);        // hi bit
                Data[pDst++] = (byte)(this.m_usArrayDim2 & 0x00ff);              // low bit

                Data[pDst++] = (byte)((this.m_usArrayDim3 & 0xff00) >> 8);         // hi bit
                Data[pDst++] = (byte)(this.m_usArrayDim3 & 0x00ff);              // low bit

                Data[pDst++] = (byte)((this.m_usArrayStart1 & 0xff00) >> 8);       // hi bit
                Data[pDst++] = (byte)(this.m_usArrayStart1 & 0x00ff);               // low bit

                Data[pDst++] = (byte)((this.m_usArrayStart2 & 0xff00) >> 8);       // hi bit
                Data[pDst++] = (byte)(this.m_usArrayStart2 & 0x00ff);             // low bit

                Data[pDst++] = (byte)((this.m_usArrayStart3 & 0xff00) >> 8);       // hi bit
                Data[pDst++] = (byte)(this.m_usArrayStart3 & 0x00ff);         // low bit

                Data[pDst++] = (byte)((this.m_eDataType & 0xff00) >> 8);          // hi bit
                Data[pDst++] = (byte)(this.m_eDataType & 0x00ff);               // low bit

                Data[pDst++] = (byte)(((ushort)this.m_eValKind & 0xff00) >> 8);        // hi bit
                Data[pDst++] = (byte)((ushort)this.m_eValKind & 0x00ff);               // low bit

                Data[pDst++] = (byte)(((ushort)this.m_eCXLink & 0xff00) >> 8);   // hi bit
                Data[pDst++] = (byte)((ushort)this.m_eCXLink & 0x00ff);              // low bit

                // The three strings are encoded together. For entries built by either constructor,
                // their combined bytes equal the sum of the three stored lengths.
                string strEntry = this.m_strTagName + this.m_strAddress + this.m_strComment;

                entryBytes = enc.GetBytes(strEntry);
                for (i = 0; i < entryBytes.Length; i++)
                {
                    Data[pDst++] = entryBytes[i];
                }

                // true is written as 1 and false as 0.
                Data[pDst++] = (byte)(Convert.ToInt32(this.m_usStructArray) & 0x00ff);              // byte
                return;
            }

            /// <summary>
            /// タグエントリのキー名称を取得
            /// </summary>
            /// <returns>キー名称</returns>
            public string GetEntryKeyName()
            {
                string strName = null;
                // Non-public tags get the upper-cased name plus ":N", and public tags the name as
                // it is plus ":G". For example, a public "Motor" gives "Motor:G" and a non-public
                // "motor" gives "MOTOR:N".
                if (this.m_eValKind != VAL_KIND.PUBLIC)
                {
                    strName = this.m_strTagName.ToUpper() + ":" + "N";
                }
                else
                {
                    strName = this.m_strTagName + ":" + "G";
                }
                return strName;
            }

            /// <summary>
            /// SoftPLCアドレスからタグエントリ名をコピーして返す
            /// </summary>
            public static string GetTagEntryName(string Address)
            {
                // Takes the text after the first ']' and cuts it at the first '.' and then at the
                // first '['. Example: "[A]Arr[3].Val" becomes "Arr[3].Val", then "Arr[3]", then
                // "Arr". Null, or an address without ']', gives null.
                if (Address == null)
                {
                    return null;
                }

                int nIdx = Address.IndexOf(']');
                if (nIdx == -1)
                {
                    return null;
                }

                Address = Address.Substring(nIdx + 1);
                nIdx = Address.IndexOf('.');
                if (nIdx != -1)
                {
                    Address = Address.Substring(0, nIdx);
                }

                nIdx = Address.IndexOf('[');
                if (nIdx != -1)
                {
                    Address = Address.Substring(0, nIdx);
                }

                return Address;
            }

            /// <summary>
            /// Works like GetTagEntryName, but cuts at the last '.' only when a digit follows it,
            /// then removes a final index only when the text ends in ']'. For example,
            /// "[A]Tbl[2].Member.3" gives "Tbl[2].Member", and "[A]Arr[5].1" gives "Arr[5]" and
            /// then "Arr".
            /// </summary>
            public static string GetTagEntryName_NJ(string Address)
            {
                if (Address == null)
                {
                    return null;
                }

                int nIdx = Address.IndexOf(']');
                if (nIdx == -1)
                {
                    return null;
                }

                Address = Address.Substring(nIdx + 1);
                nIdx = Address.LastIndexOf('.');
                // コードコンバータの表の切り出し（arry[100].0000は切り出し対象外にする）
                // StringConvertDlg:StringConvert()も同様
                if (nIdx != -1 && Address.Length > nIdx + 1 && Address[nIdx + 1] >= '0' && Address[nIdx + 1] <= '9')
                {
                    Address = Address.Substring(0, nIdx);
                }

                // The text after ']' must not be empty; with nothing left, reading the last
                // character throws IndexOutOfRangeException.
                if (Address[Address.Length - 1] == ']')
                {
                    nIdx = Address.LastIndexOf('[');
                    if (nIdx > -1)
                    {
                        Address = Address.Substring(0, nIdx);
                    }
                }
                return Address;
            }
        }
    }
}
