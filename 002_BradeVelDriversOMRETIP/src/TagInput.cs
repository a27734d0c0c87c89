/*
 * Modal tag picker for TagDeviceControl. It fills a list from one tag data, filtered by the
 * owner's group, and preselects the row named like the owner's current TagName. On OK or a
 * double-click it writes the chosen row's name back to the owner and closes, while Cancel closes
 * without touching the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// Tag picker of TagDeviceControl: lists the tags of the model's tag data that suit the group
	/// (BOOL tags for the bit group, the others for the word group, all for the system group) and
	/// hands the chosen name to the owner's TagName.
	/// </summary>
	public class TagInput : Form
	{
		private ListView lvTag;
		private Button btnOK;
		private Button btnCancel;
		private TagDeviceControl m_owner;

		public TagInput(IDriverAPIs api, string strGroup, ref TagData tagData, TagDeviceControl owner)
		{
			m_owner = owner;
			lvTag = new ListView();
			lvTag.Name = "lvTag";
			lvTag.View = View.Details;
			lvTag.FullRowSelect = true;
			lvTag.HideSelection = false;
			lvTag.MultiSelect = false;
			lvTag.SetBounds(8, 8, 384, 220);
			lvTag.Columns.Add("Tag", 140);
			lvTag.Columns.Add("Data type", 80);
			lvTag.Columns.Add("Comment", 160);
			// A double-click runs the same handler as OK, so it also does nothing without a
			// selection.
			lvTag.DoubleClick += new EventHandler(btnOK_Click);
			btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.SetBounds(232, 236, 76, 26);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(316, 236, 76, 26);
			Controls.AddRange(new Control[] { lvTag, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(400, 270);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Tag";

			// NJ tag data stores DATA_TYPE_NJ codes, so the type column takes its names from that
			// enum instead of DATA_TYPE.
			bool bNJ = tagData.GetPLCSeriesFromTagDataNumber() == PLC_SERIES.OMR_ETIP_EN_MODEL_NJ;
			for (int i = 0; i < tagData.GetTagEntryCount(); i++)
			{
				TagEntry tagEntry = tagData.GetTagEntry(i);
				bool bBool = tagEntry.DataType == (ushort)DATA_TYPE.BOOL;
				// The bit group lists only BOOL tags and the word group only non-BOOL ones. Any
				// other group, such as the system group, lists every tag.
				if ((strGroup == "guibitdevice" && !bBool) || (strGroup == "guiworddevice" && bBool))
				{
					continue;
				}
				ListViewItem item = new ListViewItem(new string[] {
					tagEntry.TagName,
					bNJ ? ((DATA_TYPE_NJ)tagEntry.DataType).ToString() : ((DATA_TYPE)tagEntry.DataType).ToString(),
					tagEntry.Comment });
				lvTag.Items.Add(item);
				// The match is ordinal and case-sensitive, so a name that differs only in case is
				// not preselected.
				item.Selected = tagEntry.TagName == owner.TagName;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no row chosen the dialog stays open.
			if (lvTag.SelectedItems.Count == 0)
			{
				return;
			}
			m_owner.TagName = lvTag.SelectedItems[0].Text;
			DialogResult = DialogResult.OK;
		}
	}
}
