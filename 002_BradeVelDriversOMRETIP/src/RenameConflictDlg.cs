/*
 * Shows the tag entries whose names clash, proposes a free name for each, lets the user edit the
 * names in place, and checks them when OK is pressed. The constructor copies the added-tag table
 * into a working table, then builds one row per conflicting entry; GetNewTagName loops over
 * GetTagNameWithinLimit and IsTagNameConflict until a candidate name is free. On OK, btnOK_Click
 * rebuilds the working table and CheckTagEntry checks each row in order. Each accepted entry joins
 * the working table, unless its key is already there, and the result list read through
 * ConflictTagEntryList. Row i of the list view always pairs with index i of the conflict list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// Summary description for RenameConflictDlg.
	/// </summary>
	public class RenameConflictDlg : System.Windows.Forms.Form
	{	
		private System.Windows.Forms.Label lblSolve;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListView lvRename;
		private System.Windows.Forms.ColumnHeader columnHeaderNewTagName;
		private System.Windows.Forms.ColumnHeader columnHeaderOriginaTaglName;
		private System.Windows.Forms.ColumnHeader columnHeaderDataType;
		private System.Windows.Forms.ColumnHeader columnHeaderArray;
		private System.Windows.Forms.ColumnHeader columnHeaderAddress;
		private System.Windows.Forms.ColumnHeader columnHeaderComment;
		private System.Windows.Forms.ColumnHeader columnHeaderVariableKind;

		//For Resource
		private ResourceManager m_ResourceManager = null;
		//Driver API
		private IDriverAPIs m_api = null;
		private TagData m_tagData = null;
		//Execution tag logging table
		private ArrayList	m_tagEntryNameConflictList = null;
		/// <summary>
		/// Result list, filled only by CheckTagEntry and cleared at the start of every OK press.
		/// </summary>
		private ArrayList	m_tagEntryNewNameConflictList = new ArrayList();
		private Hashtable	m_tagEntryAddHashTable = null;
		/// <summary>
		/// Working table: the added tags plus the names accepted during the current check.
		/// IsTagNameConflict treats any name held here, compared ignoring case, as taken.
		/// </summary>
		private Hashtable	m_tagEntryWholeHashTable = new Hashtable();
		//Data type
		private string[] m_DATA_TYPEString = new string[]{	"BOOL", "UINT", "UDINT", "ULINT", "UINT_BCD", "INT", "DINT", "LINT", "UDINT_BCD",
			"ULINT_BCD", "REAL", "LREAL", "CHANNEL", "WORD", "DWORD", "LWORD", "STRING", "NUMBER" };
		/// <summary>
		/// Indexed by DataType when the series is NJ; the same number maps to different text than
		/// in m_DATA_TYPEString, so the shown type depends on the series.
		/// </summary>
		private string[] m_DATA_TYPEString_NJ = new string[] {	"BOOL", "BYTE", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", 
																"WORD", "DWORD", "REAL", "STRING", "LREAL"};

		private System.Windows.Forms.ColumnHeader columnHeaderLinkCXServer;
		//VariableKind、CXServerLink
		private string[] m_VAL_KINDString = new string[]{"Global","Public Only","Input","Output"};
		private string[] m_CX_LINKString  = new string[]{"OFF","ON"};

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public RenameConflictDlg(IDriverAPIs api,PLC_SERIES ePLCSeries,TagData tagData,
			Hashtable tagEntryAddHashTable,
			ArrayList tagEntryNameConflictList)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// For resource
			m_ResourceManager = new System.Resources.ResourceManager(String.Format("{0}.String", this.GetType().Namespace), System.Reflection.Assembly.GetExecutingAssembly());
			// The variable-kind labels come from resources, split on commas into at most four
			// parts, and are indexed by ValKind when rows are built.
			string strLoad = m_ResourceManager.GetString("STR_VARIABLE_KIND");
			m_VAL_KINDString = strLoad.Split(new char[]{','}, 4);

			// This check runs after InitializeComponent and the resource load; a null
			// tagEntryAddHashTable is allowed and just means there are no added tags.
			if(api==null ||tagEntryNameConflictList==null || tagData == null)
			{
				throw (new System.Exception());
			}

			m_api = api;
			m_tagData = tagData;
			m_tagEntryAddHashTable = tagEntryAddHashTable;
			m_tagEntryNameConflictList = tagEntryNameConflictList;
			
			m_tagEntryWholeHashTable.Clear();
			// Additional tag
			if(m_tagEntryAddHashTable!=null)
			{
				IDictionaryEnumerator iDictionaryEnumerator = m_tagEntryAddHashTable.GetEnumerator();
				while(iDictionaryEnumerator.MoveNext())
				{
					m_tagEntryWholeHashTable.Add(iDictionaryEnumerator.Key, iDictionaryEnumerator.Value);
				}
			}
	
			// Display all tag entry which conflicts
			string[] tableText = new string[8];

			// Columns fill tableText as 0 new name, 1 original name, 2 type, 3 array, 4 address, 5
			// kind, 6 link, 7 comment, matching the header order set in InitializeComponent.
			for(int i = 0; i < m_tagEntryNameConflictList.Count; i++)
			{
				TagEntry lTag = m_tagEntryNameConflictList[i] as TagEntry;
				
				tableText[0] = GetNewTagName(lTag);

				tableText[1] = lTag.TagName;
				
				// Set DataType
				if(ePLCSeries == PLC_SERIES.OMR_ETIP_EN_MODEL_NJ)
				{
					tableText[2] = m_DATA_TYPEString_NJ[lTag.DataType];
				}
				else
				{
					tableText[2] = m_DATA_TYPEString[lTag.DataType];
				}

				tableText[5] = m_VAL_KINDString[(int)lTag.ValKind] ;
				tableText[6] = m_CX_LINKString[(int)lTag.CXLink];

				tableText[7] = lTag.Comment;
				// Example: ArrayCnt 10, ArrayDim2 3, ArrayDim3 0 gives "10,3"; ArrayDim3 is shown
				// only when ArrayDim2 is positive.
				tableText[3] = lTag.ArrayCnt.ToString();
				if(lTag.ArrayDim2 > 0)
				{
					tableText[3] += "," + lTag.ArrayDim2.ToString();
					if(lTag.ArrayDim3 > 0)
					{
						tableText[3] += "," + lTag.ArrayDim3.ToString();
					}
				}
				tableText[4] = lTag.Address;
				
				// The ListViewItem builds its subitems from the array's strings here, so reusing
				// tableText for the next row leaves this row unchanged.
				lvRename.Items.Add(new ListViewItem(tableText));
			}
		}

		/// <summary>
		/// Tries the suffixes 1, 2, 3 and so on, and returns the first candidate that is not in
		/// conflict. bInitialize is true, so even an exact same-name match with a compatible stored
		/// tag counts as taken.
		/// </summary>
		private string GetNewTagName(TagEntry tagEntry)
		{
			int	nIndex=1;

			// Do Check=====================================
			string curTagName = string.Empty;

			while(true)
			{
				curTagName = GetTagNameWithinLimit(tagEntry, nIndex);
				if (IsTagNameConflict(curTagName,tagEntry.ValKind,
					tagEntry.CXLink,
					tagEntry.Comment,tagEntry.Address,
					tagEntry.DataType,tagEntry.ArrayCnt, true))
				{
					nIndex++;
				}
				else
				{
					return curTagName;
				}
			}
		}

		/// <summary>
		/// Appends count to the name, then trims one more character from the original on each pass
		/// until the encoded length fits. Example: "Tag" with count 2 gives "Tag2"; if that is too
		/// long, the next pass gives "Ta2". If SetTagName rejects a candidate, an "X" goes before
		/// the number, as in "TagX2". The work is done on a copy so the caller's entry keeps its
		/// name.
		/// </summary>
		private string GetTagNameWithinLimit(TagEntry tagEntry, int count)
		{
			int	cutCount = 0;
			string	strcount = count.ToString();
			string	strTagName = tagEntry.TagName;
			string	strTagNameNew = String.Empty;

			// For tagEntry.SetTagName error
			TagEntry tagEntryCopy = new TagEntry(tagEntry);

			// Global tags have a single limit in the resource encoding: 32 bytes when linked, 48
			// otherwise.
			if (tagEntry.ValKind == VAL_KIND.GLOBAL)	// Global tag
			{
				int	maxBytes = 0;
				if(tagEntry.CXLink == CX_LINK.LINK)
				{
					maxBytes = 32;
				}
				else
				{
					maxBytes = 48;
				}
			
				do
				{
					// cutCount starts at 0, so the first candidate keeps the full original name.
					strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + strcount;
					if(tagEntryCopy.SetTagName(strTagNameNew)!=TAG_STATUS.SUCCESS)
					{
						strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + "X" + strcount;
					}

					cutCount ++;
				} while(System.Text.Encoding.GetEncoding(m_ResourceManager.GetString("STR_TAG_FILE_ENCODING")).GetBytes(strTagNameNew).Length > maxBytes);

				return strTagNameNew;
			}
			else	// Network symbol
			{
				byte[]	tagNameBytes = null;

				// Linked network symbols must fit both 32 bytes in the resource encoding and 48
				// bytes in UTF-8; unlinked ones only the UTF-8 limit.
				if(tagEntry.CXLink == CX_LINK.LINK)
				{
					byte[]	encodedBytes;
					do
					{
						strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + strcount;
						if(tagEntryCopy.SetTagName(strTagNameNew)!=TAG_STATUS.SUCCESS)
						{
							strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + "X" + strcount;
						}
						cutCount ++;
						
						encodedBytes = System.Text.Encoding.GetEncoding(m_ResourceManager.GetString("STR_TAG_FILE_ENCODING")).GetBytes(strTagNameNew);
						tagNameBytes = System.Text.Encoding.UTF8.GetBytes(strTagNameNew);

					} while(encodedBytes.Length > 32 || tagNameBytes.Length > 48);
				}
				else
				{
					do
					{
						strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + strcount;
						if(tagEntryCopy.SetTagName(strTagNameNew)!=TAG_STATUS.SUCCESS)
						{
							strTagNameNew = strTagName.Substring(0,strTagName.Length - cutCount) + "X" + strcount;
						}
						cutCount ++;
						tagNameBytes = System.Text.Encoding.UTF8.GetBytes(strTagNameNew);
					} while(tagNameBytes.Length > 48);
				}
				
				return strTagNameNew;
			}
		}

		/// <summary>
		/// Among the stored tags, the first name match that ignores case decides the result. That
		/// match is not a conflict only if address, comment, link and kind are equal, the type is
		/// equal or the stored type is the wider partner (UINT to UDINT, INT to DINT, UINT_BCD to
		/// UDINT_BCD, WORD to DWORD), the array fits, the case matches exactly and bInitialize is
		/// false. With no stored match, any case-insensitive name in the working table is a
		/// conflict.
		/// </summary>
		private bool IsTagNameConflict(string tagName, VAL_KIND valKind,CX_LINK cxLink,string strComment,string strAddress,ushort dataType, ushort arrayCnt,bool bInitialize)
		{
			int	loopIndex = 0;

			// Check tag storage area
			for(loopIndex=0;loopIndex<m_tagData.GetTagEntryCount();loopIndex++)
			{
				TagEntry tagEntry = m_tagData.GetTagEntry(loopIndex);
				if(string.Compare(tagName,tagEntry.TagName,true) == 0)
				{
					if(strAddress == tagEntry.Address && strComment == tagEntry.Comment &&
						cxLink == tagEntry.CXLink && valKind == tagEntry.ValKind)
					{
						if(dataType == tagEntry.DataType ||
							(dataType == (ushort)DATA_TYPE.UINT && tagEntry.DataType == (ushort)DATA_TYPE.UDINT) ||
							(dataType == (ushort)DATA_TYPE.INT && tagEntry.DataType == (ushort)DATA_TYPE.DINT) ||
							(dataType == (ushort)DATA_TYPE.UINT_BCD && tagEntry.DataType == (ushort)DATA_TYPE.UDINT_BCD) ||							
							(dataType == (ushort)DATA_TYPE.WORD && tagEntry.DataType == (ushort)DATA_TYPE.DWORD))
						{
							// Example with a stored ArrayCnt of 10: 5 passes, 12 conflicts, and 0
							// (a scalar against an array) conflicts.
							if(arrayCnt > tagEntry.ArrayCnt || (arrayCnt == 0 &&  tagEntry.ArrayCnt > 0))
							{
								return true;
							}
							else
							{
								// Names that differ only in letter case are in conflict.
								if (String.Compare(tagName,tagEntry.TagName, false) != 0)
								{
                                    return true;
								}
								else
								{
									if(bInitialize)
									{
										return true;
									}
									else
									{
										return false;
									}
								}
							}
						}
						else
						{
							return true;
						}
					}
					else
					{
						return true;
					}
				}
			}


			IDictionaryEnumerator iDictionaryEnumerator = m_tagEntryWholeHashTable.GetEnumerator();
			while(iDictionaryEnumerator.MoveNext())
			{
				TagEntry te = (TagEntry)iDictionaryEnumerator.Value;
				if(string.Compare(tagName,te.TagName,true)==0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Used by CheckTagEntry with bInitialize false, so a typed name that exactly matches a
		/// compatible stored tag is accepted.
		/// </summary>
		private bool IsTagNameConflict(TagEntry tagEntry) 
		{
			return IsTagNameConflict(tagEntry.TagName, tagEntry.ValKind,
				tagEntry.CXLink,tagEntry.Comment,
				tagEntry.Address,tagEntry.DataType,
				tagEntry.ArrayCnt, false);
		}

		/// <summary>
		/// Walks the rows in order and stops at the first bad one: it shows an error, selects that
		/// row and opens its label for editing, then returns false. Rows accepted before it stay in
		/// the result list, but btnOK_Click clears that list before the next try.
		/// </summary>
		private bool CheckTagEntry()
		{
			for(int i=0;i<lvRename.Items.Count;i++)
			{
				string strText = lvRename.Items[i].Text;
				// Works on a copy, so the entry in the caller's conflict list keeps its original
				// name.
				TagEntry lTag = new TagEntry(((TagEntry)m_tagEntryNameConflictList[i]));
				TAG_STATUS eStatus = lTag.SetTagName(strText);
				if(eStatus != TAG_STATUS.SUCCESS)
				{
					string strErr = String.Empty;
					
					if(eStatus ==  TAG_STATUS.NAME_OVERFLLOW)
					{
						// The message limits: linked tags allow 32 bytes or 16 wide characters;
						// unlinked tags allow 48 bytes with 24 wide characters for global tags and
						// 16 for network symbols.
						int	maxBytes = 0;
						int	maxWideChars = 0;

						if(lTag.CXLink == CX_LINK.LINK)
						{
							maxBytes = 32;
							maxWideChars = 16;
						}
						else
						{
							maxBytes = 48;

							if (lTag.ValKind == VAL_KIND.GLOBAL)	// Global tag
							{
								maxWideChars = 24;
							}
							else		// Network symbol
							{
								maxWideChars = 16;
							}
						}
						if (lTag.ValKind == VAL_KIND.GLOBAL)	// Global tag
						{
							strErr = String.Format(m_ResourceManager.GetString("MSG_TAG_ENTRY_NAME_OVERFLLOW_GLOBAL"),maxBytes, maxWideChars);
						}
						else
						{
							strErr = String.Format(m_ResourceManager.GetString("MSG_TAG_ENTRY_NAME_OVERFLLOW_NETWORK"),maxBytes, maxWideChars);
						}
					}
					else
					{
						strErr = m_ResourceManager.GetString("MSG_TAG_ENTRY_INVALID_NAME");
					}
					MessageBox.Show(strErr,m_ResourceManager.GetString("CONFLICT_DLG_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					lvRename.Focus();
					lvRename.Items[i].Selected = true;
					lvRename.Items[i].BeginEdit();
					return false;
				}
				else
				{
					if (IsTagNameConflict(lTag))
					{
						MessageBox.Show(m_ResourceManager.GetString("CONFLICT_DLG_TAG") + lTag.TagName + m_ResourceManager.GetString("CONFLICT_DLG_RENAME_MSG"), m_ResourceManager.GetString("CONFLICT_DLG_TITLE"),	MessageBoxButtons.OK, MessageBoxIcon.Error);
						lvRename.Focus();
						lvRename.Items[i].Selected = true;
						lvRename.Items[i].BeginEdit();
						return false;
					}

					// The key check keeps Hashtable.Add from throwing on a duplicate key.
					if(!m_tagEntryWholeHashTable.ContainsKey(lTag.GetEntryKeyName()))
					{
						m_tagEntryWholeHashTable.Add(lTag.GetEntryKeyName() , lTag);
					}
					m_tagEntryNewNameConflictList.Add(lTag);
				}
			}
			return true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameConflictDlg));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lvRename = new System.Windows.Forms.ListView();
			this.columnHeaderNewTagName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderOriginaTaglName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDataType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderArray = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderVariableKind = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderLinkCXServer = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderComment = new System.Windows.Forms.ColumnHeader();
			this.lblSolve = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// lvRename
			// 
			this.lvRename.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeaderNewTagName,
																					   this.columnHeaderOriginaTaglName,
																					   this.columnHeaderDataType,
																					   this.columnHeaderArray,
																					   this.columnHeaderAddress,
																					   this.columnHeaderVariableKind,
																					   this.columnHeaderLinkCXServer,
																					   this.columnHeaderComment});
			this.lvRename.FullRowSelect = true;
			this.lvRename.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvRename.HideSelection = false;
			this.lvRename.LabelEdit = true;
			resources.ApplyResources(this.lvRename, "lvRename");
			this.lvRename.MultiSelect = false;
			this.lvRename.Name = "lvRename";
			this.lvRename.View = System.Windows.Forms.View.Details;
			this.lvRename.DoubleClick += new System.EventHandler(this.lvRename_DoubleClick);
			// 
			// columnHeaderNewTagName
			// 
			resources.ApplyResources(this.columnHeaderNewTagName, "columnHeaderNewTagName");
			// 
			// columnHeaderOriginaTaglName
			// 
			resources.ApplyResources(this.columnHeaderOriginaTaglName, "columnHeaderOriginaTaglName");
			// 
			// columnHeaderDataType
			// 
			resources.ApplyResources(this.columnHeaderDataType, "columnHeaderDataType");
			// 
			// columnHeaderArray
			// 
			resources.ApplyResources(this.columnHeaderArray, "columnHeaderArray");
			// 
			// columnHeaderAddress
			// 
			resources.ApplyResources(this.columnHeaderAddress, "columnHeaderAddress");
			// 
			// columnHeaderVariableKind
			// 
			resources.ApplyResources(this.columnHeaderVariableKind, "columnHeaderVariableKind");
			// 
			// columnHeaderLinkCXServer
			// 
			resources.ApplyResources(this.columnHeaderLinkCXServer, "columnHeaderLinkCXServer");
			// 
			// columnHeaderComment
			// 
			resources.ApplyResources(this.columnHeaderComment, "columnHeaderComment");
			// 
			// lblSolve
			// 
			resources.ApplyResources(this.lblSolve, "lblSolve");
			this.lblSolve.Name = "lblSolve";
			// 
			// RenameConflictDlg
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblSolve);
			this.Controls.Add(this.lvRename);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameConflictDlg";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Both collections are rebuilt before each check, so names accepted in an earlier
			// failed attempt are not treated as taken.
			m_tagEntryNewNameConflictList.Clear();

			m_tagEntryWholeHashTable.Clear();
			// Additional tag
			if(m_tagEntryAddHashTable!=null)
			{
				IDictionaryEnumerator iDictionaryEnumerator = m_tagEntryAddHashTable.GetEnumerator();
				while(iDictionaryEnumerator.MoveNext())
				{
					m_tagEntryWholeHashTable.Add(iDictionaryEnumerator.Key, iDictionaryEnumerator.Value);
				}
			}

			if(!CheckTagEntry())
			{
				return;
			}
			// The result becomes OK only after every row passes; the Cancel button's DialogResult
			// closes the form without any check.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Opens label editing on the selected row; with LabelEdit only the item text, the new-name
		/// column, can be edited.
		/// </summary>
		private void lvRename_DoubleClick(object sender, System.EventArgs e)
		{
			if(lvRename.SelectedItems.Count>0)
			{
				lvRename.SelectedItems[0].BeginEdit();
			}
		}

		/// <summary>
		/// After a successful OK, holds one renamed copy per conflicting entry, in the same order
		/// as the list rows.
		/// </summary>
		public ArrayList ConflictTagEntryList
		{
			get
			{
				return m_tagEntryNewNameConflictList;
			}
		}	
	}    
}
