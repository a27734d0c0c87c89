/*
 * Keeps an in-memory list of at most 16 tag data entries, each paired with an edit state, and
 * moves them to and from numbered extension-file slots through the driver API. Load fills the list
 * once from slots 0 to 15, and it stops at the first slot with no data or with zero tags. Add,
 * Edit, Remove and the ref-count update change entries and mark their state. Save then writes each
 * marked entry to the slot that matches its list position and blanks every slot past the end.
 * Several properties read switches from an OMR_ETIP.opt file that sits beside the assembly.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// All editing methods do nothing when m_bEnableEdit is false; AddTagData and EditTagData still
	/// return SUCCESS in that case.
	/// </summary>
	public class EXTFile
	{
		//----------------------------------------------------------------------
		// 定数宣言
		//----------------------------------------------------------------------
		// Tag情報の構造体
		private struct EXTFileInfo
		{
			/// <summary>
			/// EXTFileInfo is a struct, so each entry read from the ArrayList is a copy, and
			/// methods that change m_eEditType must write the copy back; m_TagData is a reference,
			/// so changes made through it reach the stored TagData directly.
			/// </summary>
			public TagData				m_TagData;				// Tagデータ
			/// <summary>
			/// NONE after Load or Save, UPDATED for an added entry, EDITED after an edit or a
			/// ref-count change, ORDER_CHANGE when only the entry's position may have moved.
			/// </summary>
			public EDIT_TYPE			m_eEditType;			// 編集種別
		}

		//----------------------------------------------------------------------
		// メンバ変数宣言
		//----------------------------------------------------------------------
		private IDriverAPIs			m_api;					// 編集Driver向けインターフェイスオブジェクト
		private EXTSetting			m_EXTSetting;			// 拡張ファイル毎の設定情報
		/// <summary>
		/// The position of an entry in this list is the slot number that Save passes to
		/// SetExtFileData, so removals shift entries into new slots.
		/// </summary>
		private ArrayList			m_ExtFileList;			// 拡張ファイル情報一覧
		private ResourceManager		m_ResMgr;				// リソースマネージャ
		/// <summary>
		/// Set by Load and cleared by ResetLoadedFlag, so Load reads the slots only once between
		/// resets.
		/// </summary>
		private bool				m_bLoaded;				// 既にロードしたかどうか
		/// <summary>
		/// Refreshed from DriverProperty by UpdateEnableEdit.
		/// </summary>
		private bool				m_bEnableEdit = true;	// 編集可能かどうか

		// OPTファイルでのタグ数拡張機能を実行した場合に取得するタグ数を判定するために必要な関数
		[DllImport("kernel32")]
		private static extern uint GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);

		//----------------------------------------------------------------------
		// 公開メソッド定義
		//----------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="api">編集Driver向けインターフェイスオブジェクト</param>
		public EXTFile(ref IDriverAPIs api)
		{
			m_api			= api;
			m_EXTSetting	= new EXTSetting();
			m_ExtFileList	= new ArrayList(16);
			// The resource base name is the namespace plus ".String"; it supplies the message
			// texts and the default name template.
			m_ResMgr		= new ResourceManager(string.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly());

			// 編集可能かどうか設定
			m_bEnableEdit	= DriverProperty.IsEditableExtFile(m_api);
		}

		/// <summary>
		/// Does the same setup as the ref overload.
		/// </summary>
		public EXTFile(IDriverAPIs api)
		{
			m_api           = api;
			m_EXTSetting    = new EXTSetting();
			m_ExtFileList   = new ArrayList(16);
			m_ResMgr        = new ResourceManager(string.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly());

			// 編集可能かどうか設定
			m_bEnableEdit = DriverProperty.IsEditableExtFile(m_api);
		}

		/// <summary>
		/// 編集Driver向けインターフェイスオブジェクト
		/// </summary>
		public IDriverAPIs		DriverAPI					{ get { return m_api; } }
		/// <summary>
		/// 設定した設定値に応じて拡張ファイルの最大サイズ[Byte]
		/// </summary>
		public uint				MaxEXTFileSize
		{
			get
			{
				string			strFile;
				Assembly		assembly = Assembly.GetAssembly(GetType());

				// DLLのパスを取得
				strFile = string.Format("{0}{1}", Path.GetDirectoryName(assembly.Location),Path.DirectorySeparatorChar);

				//OPTファイルのパスを取得
				strFile = strFile + "OMR_ETIP.opt";

				// The option file is looked up on every read of this property; when the file is
				// absent, the EXTSetting value is returned.
				if (File.Exists(strFile))
				{
					// OPTファイルの設定値を取得しそれを返却する
					if (GetPrivateProfileInt("PLC_SETTING", "TagCapacitySetting", 0, strFile) == 1)
					{
						// The tagcapacity value is used only when TagCapacitySetting is 1 and
						// useextfile is "2". It is parsed as an invariant decimal and multiplied
						// by 1024, so "1.5" gives 1536. Any fraction left after multiplying is
						// truncated by the uint cast, and text decimal.Parse cannot read makes it
						// throw.
						if ("2" == (string)m_api[string.Format("[lan],{0}", "useextfile")])
						{
							return (uint)((decimal.Parse((string)m_api[string.Format("[lan],{0}", "tagcapacity")], System.Globalization.CultureInfo.InvariantCulture)) * 1024 );
						}
					}
				}

				return m_EXTSetting.MaxEXTFileSize;
			}
		}
		/// <summary>
		/// 設定した設定値に応じて保存可能な最大Tag数
		/// </summary>
		public uint				MaxTagCount					{ get { return m_EXTSetting.MaxTagCount; } }
		/// <summary>
		/// 設定した設定値に応じて機種毎のEIP機能を有効な状態にするかどうか
		/// </summary>
		public bool				EnableEIPVer				{ get { return m_EXTSetting.EnableEIPVer; } }
		/// <summary>
		/// 設定した設定値に応じて高機能アドレス置換チェック機能を有効な状態にするかどうか
		/// </summary>
		public bool				EnableFlexibleAddrCheck		{ get { return m_EXTSetting.EnableFlexibleAddrCheck; } }
		/// <summary>
		/// 拡張ファイル数
		/// </summary>
		public ushort			EXTCount					{ get { return (ushort) m_ExtFileList.Count; } }
		/// <summary>
		/// 編集可否
		/// </summary>
		public bool				EnableEdit					{ get { return m_bEnableEdit; } }

		/// <summary>
		/// 共通(オプション)設定値に応じCopyPasteAddTagボタンを表示しないかどうか
		/// </summary>
		public bool DisableCopyPasteAddTag
		{
			get
			{
				string			strFile;
				Assembly		assembly = Assembly.GetAssembly(GetType());
				bool bDisableCopyPasteAddTag = false;

				// DLLのパスを取得
				strFile = string.Format("{0}{1}", Path.GetDirectoryName(assembly.Location),Path.DirectorySeparatorChar);

				//OPTファイルのパスを取得
				strFile = strFile + "OMR_ETIP.opt";

				// A missing file, or a key missing from the file, falls back to 0, which leaves
				// the result false.
				if (File.Exists(strFile))
				{
					// OPTファイルの設定値を取得しそれを返却する
					if (GetPrivateProfileInt("PLC_SETTING", "DisableCopyPasteAddTag", 0, strFile) == 1)
					{
						bDisableCopyPasteAddTag = true;
					}
				}

				return bDisableCopyPasteAddTag;
			}
		}

		/// <summary>
		/// 共通(オプション)設定値に応じ未使用Tag削除機能を有効にするかどうか
		/// </summary>
		public bool EnableDeleteUnusedTag
		{
			get
			{
				string			strFile;
				Assembly		assembly = Assembly.GetAssembly(GetType());
				bool bEnableDeleteUnusedTag = false;

				// DLLのパスを取得
				strFile = string.Format("{0}{1}", Path.GetDirectoryName(assembly.Location),Path.DirectorySeparatorChar);

				//OPTファイルのパスを取得
				strFile = strFile + "OMR_ETIP.opt";

				// This uses the same rule as DisableCopyPasteAddTag: only a value of exactly 1
				// turns the feature on.
				if (File.Exists(strFile))
				{
					// OPTファイルの設定値を取得しそれを返却する
					if (GetPrivateProfileInt("PLC_SETTING", "EnableDeleteUnusedTag", 0, strFile) == 1)
					{
						bEnableDeleteUnusedTag = true;
					}
				}

				return bEnableDeleteUnusedTag;
			}
		}

		/// <summary>
		/// ファイルサイズを計算する
		/// </summary>
		/// <returns>ファイルサイズ[Byte]</returns>
		public uint SizeOf()
		{
			EXTFileInfo		extInfo;
			// The size starts at 12 bytes and adds each TagData.SizeOf, so an empty list gives 12.
			uint			dataSize = 12;

			for (ushort i = 0; i < m_ExtFileList.Count; i++)
			{
				extInfo = (EXTFileInfo) m_ExtFileList[i];
				dataSize += extInfo.m_TagData.SizeOf();
			}

			return dataSize;
		}

		/// <summary>
		/// 指定した名称のタグ情報を取得する
		/// </summary>
		/// <param name="strDataName">タグ名称</param>
		/// <param name="tagData">タグ情報</param>
		/// <returns>-1:存在しない場合,0 ~ ：配列の添字</returns>
		public short GetTagData(string strDataName, out TagData tagData)
		{
			EXTFileInfo		extInfo;
			short			index = -1;

			tagData = null;
			// A null name returns -1 with tagData null and skips the search; GetEXTFileInfo would
			// throw on null.
			if (strDataName != null)
			{
				index = GetEXTFileInfo(strDataName, out extInfo);
				if (index != -1)
				{
					tagData = extInfo.m_TagData;
				}
			}

			return index;
		}

		/// <summary>
		/// 指定した管理番号のタグ情報を取得する
		/// </summary>
		/// <param name="usIndex">管理番号</param>
		/// <param name="tagData">タグ情報</param>
		/// <returns>-1:存在しない場合,0 ~ ：配列の添字</returns>
		public short GetTagData(ushort usIndex, out TagData tagData)
		{
			EXTFileInfo extInfo;
			short       index = -1;

			tagData = null;
			// This searches by DataNumber, which can differ from the list position after removals;
			// the value returned is the list position.
			for (index = 0; index < m_ExtFileList.Count; index++)
			{
				extInfo = (EXTFileInfo) m_ExtFileList[index];
				if (extInfo.m_TagData.DataNumber == usIndex)
				{
					tagData = extInfo.m_TagData;
					break;
				}
			}
			if (index >= m_ExtFileList.Count)
			{
				index = -1;
			}

			return index;
		}

		public TagData GetTagData(ushort usIndex)
		{
			// This indexes by list position, not by DataNumber; an index past the end makes the
			// ArrayList indexer throw.
			return ((EXTFileInfo)m_ExtFileList[usIndex]).m_TagData;
		}

		/// <summary>
		/// Tagを追加する
		/// </summary>
		/// <param name="tagData">Tag情報</param>
		/// <returns>登録結果</returns>
		public TAG_STATUS AddTagData(TagData tagData)
		{
			EXTFileInfo		extInfo;
			ushort			i = 0;

			if (!m_bEnableEdit)
			{
				return TAG_STATUS.SUCCESS;
			}

			// The limit is 16 because Save and Load handle exactly 16 slots.
			if (EXTCount >= 16)
			{
				return TAG_STATUS.COUNT_OVERFLLOW;
			}

			// 存在していたらアラート
			if (GetEXTFileInfo(tagData.DataName, out extInfo) != -1)
			{
				return TAG_STATUS.ALREADY_EXISTS;
			}

			// 未使用の管理番号を探す
			for (ushort j = 0; j < 16; j++)
			{
				// This finds the smallest DataNumber from 0 to 15 that no entry uses; for example,
				// with {0,1,3} in use it picks 2. If no number is free, the tag keeps the
				// DataNumber it already had.
				for (i = 0; i < EXTCount; i++)
				{
					if (((EXTFileInfo) m_ExtFileList[i]).m_TagData.DataNumber == j)
					{
						break;
					}
				}

				if (i >= EXTCount)
				{
					tagData.DataNumber = j;
					break;
				}
			}

			// 追加
			extInfo							= new EXTFileInfo();
			extInfo.m_TagData				= tagData;
			extInfo.m_TagData.Registered	= true;
			// UPDATED marks the entry as new, and EditTagData and UpdateRefCount never lower it to
			// EDITED.
			extInfo.m_eEditType				= EDIT_TYPE.UPDATED;
			m_ExtFileList.Add(extInfo);

			return TAG_STATUS.SUCCESS;
		}

		/// <summary>
		/// Tagを削除する
		/// </summary>
		/// <param name="strDataName">Tag情報</param>
		public void RemoveTagData(string strDataName)
		{
			EXTFileInfo		extInfo;
			short			index = -1;

			if (!m_bEnableEdit)
			{
				return;
			}

			index = GetEXTFileInfo(strDataName, out extInfo);
			if (index != -1)
			{
				m_ExtFileList.RemoveAt(index);
				// The tag data after it move up a slot, so Save has to write them again.
				for (; index < EXTCount; index++)
				{
					extInfo = (EXTFileInfo) m_ExtFileList[index];
					// Entries that are already UPDATED or EDITED keep that state; only NONE
					// entries become ORDER_CHANGE.
					extInfo.m_eEditType = (extInfo.m_eEditType == EDIT_TYPE.NONE) ? EDIT_TYPE.ORDER_CHANGE : extInfo.m_eEditType;
					m_ExtFileList[index] = extInfo;
				}
			}
		}

		/// <summary>
		/// 使用しているTagを残して未使用Tagを削除する
		/// </summary>
		public bool RemoveUnusedTagData()
		{
			EXTFileInfo		extInfo;
			// The names are read once before any removal, so the loops below are not disturbed as
			// RemoveTagData shifts the list.
			string[]		strDataNames	= GetDataNames();
			string			strConfirmMsg		= null;

			short			index = -1;
			ushort			i = 0;

			bool			bApply = false;

			if (!m_bEnableEdit)
			{
				return bApply;
			}

			if (strDataNames == null)
			{
				return bApply;
			}
			
			// 削除対象の名称取得
			for (i = 0; i < strDataNames.Length; i++)
			{
				// Each tag with a zero ref count is added to the prompt on its own tab-indented
				// line; if there are none, no dialog is shown and false is returned.
				if (GetRefCount(strDataNames[i]) == 0)
				{
					if (strConfirmMsg == null)
					{
						strConfirmMsg = m_ResMgr.GetString("MSG_CONFILM_REMOVE_TAG_DATA");
					}
					strConfirmMsg += "\r\n\t" + strDataNames[i];
				}
			}

			if ((strConfirmMsg != null) && (DialogResult.Yes == MessageBox.Show(
				strConfirmMsg,
				m_ResMgr.GetString("CAPTION_CONFILM_REMOVE_TAG_DATA"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
			{
				bApply = true;

				// 削除処理
				for (i = 0; i < strDataNames.Length; i++)
				{
					// 使用していないTagは削除
					if (GetRefCount(strDataNames[i]) == 0)
					{
						RemoveTagData(strDataNames[i]);
					}
					else
					{
						// The entry is found again because earlier removals in this loop may have
						// moved it. Kept entries in state NONE become ORDER_CHANGE so that Save
						// rewrites them in their possibly new slots.
						index = GetEXTFileInfo(strDataNames[i], out extInfo);
						if (extInfo.m_eEditType == EDIT_TYPE.NONE)
						{
							extInfo.m_eEditType = EDIT_TYPE.ORDER_CHANGE;
							m_ExtFileList.RemoveAt(index);
							m_ExtFileList.Insert(index, extInfo);
						}
					}
				}
			}
			return bApply;
		}

		/// <summary>
		/// Tagを編集する
		/// </summary>
		/// <param name="strOldName">編集前のTag情報</param>
		/// <param name="tagData">編集後のTag情報</param>
		/// <returns>編集結果</returns>
		public TAG_STATUS EditTagData(string strOldName, TagData tagData)
		{
			EXTFileInfo		extInfo, exchgExtInfo;
			short			index = -1;

			if (!m_bEnableEdit)
			{
				return TAG_STATUS.SUCCESS;
			}

			// 存在チェック
			index = GetEXTFileInfo(strOldName, out extInfo);
			if (index == -1)
			{
				return TAG_STATUS.NOT_EXISTS;
			}

			// 編集前と後でTag名称が異なる 且つ 変更としよう際に重複する場合
			if ((string.Compare(strOldName, tagData.DataName, true) != 0) && (GetEXTFileInfo(tagData.DataName, out exchgExtInfo) != -1))
			{
				return TAG_STATUS.ALREADY_EXISTS;
			}

			// 更新
			tagData.DataNumber				= extInfo.m_TagData.DataNumber;
			// The new TagData inherits the old DataNumber. A rename that changes only letter case
			// passes the duplicate check, because the comparison ignores case.
			extInfo.m_TagData				= tagData;
			extInfo.m_TagData.Registered	= true;

			// An UPDATED entry stays UPDATED, so an edit to a tag added since the last save still
			// counts as new.
			if (extInfo.m_eEditType != EDIT_TYPE.UPDATED)
			{
				extInfo.m_eEditType = EDIT_TYPE.EDITED;
			}

			// The modified struct copy is written back at the same position, so the slot order
			// does not change.
			m_ExtFileList.RemoveAt(index);
			m_ExtFileList.Insert(index, extInfo);

			return TAG_STATUS.SUCCESS;
		}

		/// <summary>
		/// 参照数をカウントしているTagの参照数を取得する
		/// </summary>
		/// <param name="strDataName">Tag情報</param>
		/// <returns>参照数</returns>
		public ushort GetRefCount(string strDataName)
		{
			TagData		tagData	= null;

			if (GetTagData(strDataName, out tagData) == -1)
			{
				// An unknown name reports 0 references, which RemoveUnusedTagData treats as
				// unused.
				return 0;
			}
			return tagData.RrfCount;
		}

		/// <summary>
		/// Tagの参照数をカウントする
		/// </summary>
		/// <param name="strDataName">Tag情報</param>
		/// <param name="bAddFlag">Trueで加算、Falseで減算</param>
		public void UpdateRefCount(string strDataName, bool bAddFlag)
		{
			EXTFileInfo		extInfo;
			short			index = -1;

			if (!m_bEnableEdit)
			{
				return;
			}

			index = GetEXTFileInfo(strDataName, out extInfo);
			if (index == -1)
			{
				return;
			}

			if (!bAddFlag)
			{
				// Decrementing stops at 0; a name that is not found, or a non-editable state,
				// leaves everything unchanged.
				if (extInfo.m_TagData.RrfCount > 0)
				{
					extInfo.m_TagData.RrfCount--;
				}
			}
			else
			{
				extInfo.m_TagData.RrfCount++;
			}

			if (extInfo.m_eEditType != EDIT_TYPE.UPDATED)
			{
				extInfo.m_eEditType = EDIT_TYPE.EDITED;
			}

			// The struct copy is written back so that the new edit state is kept in the list.
			m_ExtFileList.RemoveAt(index);
			m_ExtFileList.Insert(index, extInfo);
		}

		/// <summary>
		/// 拡張ファイルの初期名称を取得する
		/// </summary>
		/// <returns>拡張ファイルの初期名称</returns>
		public string GetDefaultDataName()
		{
			string		strBase			= null;		// テンプレート文字列
			string		strDefault		= null;		// 設定する文字列
			string		strCheckName	= null;		// 重複チェック用文字列
			ushort		i = 0;
			ushort		j = 0;

			strBase = m_ResMgr.GetString("STR_CXR_FILENAME");

			// 空いている番号を探す
			for (i = 0; i <= 16; i++)
			{
				strDefault	= string.Format(strBase, i + 1);
				strCheckName= strDefault.ToUpper();
				for (j = 0; j < EXTCount; j++)
				{
					if (string.Compare(((EXTFileInfo)m_ExtFileList[j]).m_TagData.DataName, strCheckName, true) == 0)
					{
						break;
					}
				}

				if (j >= EXTCount)
				{
					break;
				}
			}

			return strDefault;
		}

		/// <summary>
		/// Tag名称一覧を取得する
		/// </summary>
		/// <returns>Tag名称一覧</returns>
		public string[]			GetDataNames()
		{
			EXTFileInfo		extInfo;
			// An empty list gives an empty array, never null.
			string[]		strDataNames = new string[EXTCount];

			for (ushort i = 0; i < EXTCount; i++)
			{
				extInfo = (EXTFileInfo) m_ExtFileList[i];
				strDataNames[i] = extInfo.m_TagData.DataName;
			}

			return strDataNames;
		}

		/// <summary>
		/// メッセージボックスを表示する
		/// </summary>
		/// <param name="strCaption">タイトル</param>
		/// <param name="strName">Tag名称</param>
		/// <param name="eStatus">Tag登録状態</param>
		public void DisplayMessageBox(string strCaption, string strName, TAG_STATUS eStatus)
		{
			string		strMsg			= null;

			// Other statuses, such as SUCCESS, show no message box.
			switch (eStatus)
			{
				case TAG_STATUS.NOT_EXISTS:		// 存在しない
					strMsg = string.Format(m_ResMgr.GetString("MSG_TAG_DATA_NOT_EXISTS"), strName);
					break;
				case TAG_STATUS.ALREADY_EXISTS:	// 既に存在している
					strMsg = string.Format(m_ResMgr.GetString("MSG_TAG_DATA_ALREADY_EXISTS"), strName);
					break;
				case TAG_STATUS.COUNT_OVERFLLOW:// 最大登録数を超えてしまった
					// The overflow message is filled with the same 16-entry limit that AddTagData
					// checks.
					strMsg = string.Format(m_ResMgr.GetString("MSG_EXT_FILE_COUNT_OVERFLLOW"), (ushort)16);
					break;
			}

			if (strMsg != null)
			{
				MessageBox.Show(
					strMsg,
					strCaption,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// 初回ロード
		/// </summary>
		/// <param name="extFile">拡張ファイルオブジェクト</param>
		public void Load(ref EXTFile extFile)
		{
			EXTFileInfo		extInfo;
			TagData			tagData		= null;
			ulong			ulDataSize	= 0;

			if (m_api == null)
			{
				return;
			}
			if (m_bLoaded)
			{
				return;
			}

			byte[] byteInfo;
			// Slots are read in order, so an entry's list position matches the slot it came from.
			for (ushort i = 0; i < 16; i++)
			{
				m_api.GetExtFileData(i, out ulDataSize, out byteInfo);

				if (ulDataSize == 0)
				{
					// データサイズが0の場合は以後のデータが無いものとみなし、
					// 解析を停止
					break;
				}

				// Each TagData gets the passed EXTFile reference and the CS1 series.
				tagData = new TagData(ref extFile, PLC_SERIES.CS1);
				tagData.Load(ref byteInfo);

				// Tag数が0だったら登録してない物とみなす
				if (tagData.EntryCount == 0)
				{
					break;
				}

				extInfo = new EXTFileInfo();
				extInfo.m_TagData				= tagData;
				extInfo.m_TagData.Registered	= true;
				// NONE means Save skips this entry until the entry or its TagData reports a
				// change.
				extInfo.m_eEditType				= EDIT_TYPE.NONE;
				m_ExtFileList.Add(extInfo);
			}

			// The flag is set even when the loop stops early, so a second call does not read the
			// slots again.
			m_bLoaded = true;
		}

		/// <summary>
		/// 保存（Pramと併用）
		/// </summary>
		public EDIT_TYPE Save()
		{
			EXTFileInfo		extInfo;
			ulong			ulDataSize	= 0;
			ushort			i			= 0;
			EDIT_TYPE		eEditType	= EDIT_TYPE.NONE;
			byte[]			byteInfo;
			byte[]			dummyInfo	= new byte[]{0};

			if (m_api == null)
			{
				return EDIT_TYPE.NONE;
			}

			// 編集許可フラグを確認する
			if (!m_bEnableEdit)
			{
				return EDIT_TYPE.NONE;
			}

			// All 16 slots are visited: list positions below EXTCount are written if marked, and
			// the rest are blanked.
			for (i = 0; i < 16; i++)
			{
				if (i < EXTCount)
				{
					extInfo = (EXTFileInfo)m_ExtFileList[i];

					// 編集種別、またはタグの状態が変わっていたら処理対象
					if ((extInfo.m_eEditType != EDIT_TYPE.NONE) || (extInfo.m_TagData.EditType != EDIT_TYPE.NONE))
					{
						// 最も大きい編集種別を保持（ファイル書き込みするかどうか判定するのに使う）
						if (eEditType != EDIT_TYPE.UPDATED)
						{
							// The TagData's own EditType takes priority over the list state. Once
							// UPDATED is reached it stays, and otherwise the last non-NONE value
							// wins; for example, EDITED, then UPDATED, then ORDER_CHANGE returns
							// UPDATED.
							if (extInfo.m_TagData.EditType != EDIT_TYPE.NONE)
							{
								eEditType = extInfo.m_TagData.EditType;
							}
							else if (extInfo.m_eEditType != EDIT_TYPE.NONE)
							{
								eEditType = extInfo.m_eEditType;
							}
						}

						// The list-level edit state is passed in so that TagData.Save can choose
						// what to write.
						extInfo.m_TagData.Save(out byteInfo, extInfo.m_eEditType);
						// The driver property for this slot is set to the ref count and the name
						// joined by a comma, such as "3,TAG1".
						m_api["extfile@model" + i.ToString()] = extInfo.m_TagData.RrfCount.ToString() + "," + extInfo.m_TagData.DataName;
						ulDataSize = extInfo.m_TagData.BlockSize;
						m_api.SetExtFileData(i, out ulDataSize, byteInfo);

						// 編集種別をクリア
						extInfo.m_eEditType = EDIT_TYPE.NONE;
						// The state is written back as NONE, so the next Save skips this entry
						// unless it changes again.
						m_ExtFileList.RemoveAt(i);
						m_ExtFileList.Insert(i, extInfo);
					}
				}
				else
				{
					// dataSizeが0だと強制上書きしないので、実質削除される
					ulDataSize = 0;
					m_api.SetExtFileData(i, out ulDataSize, dummyInfo);
					// Blank slots get "0," as their property value, which is a zero ref count and
					// an empty name.
					m_api["extfile@model" + i.ToString()] = "0,";
				}
			}

			return eEditType;
		}


		/// <summary>
		/// 拡張ファイルのインデックス、TagDataのペアを取得する
		/// </summary>
		/// <param name="strDataName">Tag名称</param>
		/// <param name="extInfo">取得結果</param>
		/// <returns>-1:存在しない場合,0 ~ ：配列の添字</returns>
		private short GetEXTFileInfo(string strDataName, out EXTFileInfo extInfo)
		{
			EXTFileInfo		currentInfo;		// 最後に見つかった値
			short			index = -1;			// 添字

			// When nothing matches, extInfo stays a default struct with a null m_TagData, so
			// callers must check for -1 first.
			extInfo		= new EXTFileInfo();

			// strDataName must not be null, because calling ToUpper on null throws.
			strDataName	= strDataName.ToUpper();
			for (index = 0; index < m_ExtFileList.Count; index++)
			{
				currentInfo = (EXTFileInfo) m_ExtFileList[index];
				// The first case-insensitive match wins.
				if (string.Compare(currentInfo.m_TagData.DataName, strDataName, true) == 0)
				{
					extInfo	= currentInfo;
					break;
				}
			}
			if (index >= m_ExtFileList.Count)
			{
				index = -1;
			}

			return index;
		}

		/// <summary>
		/// フラグをクリアする
		/// </summary>
		public void ResetLoadedFlag()
		{
			m_bLoaded = false;
			// The list is cleared so that the next Load starts empty and reads the slots again.
			m_ExtFileList.Clear();
		}

		// 編集可否の更新
		public void UpdateEnableEdit()
		{
			if (m_api == null)
			{
				return;
			}

			// This re-reads the editable flag, since the driver settings it depends on may have
			// changed after construction.
			m_bEnableEdit	= DriverProperty.IsEditableExtFile(m_api);
		}

	}
}
