// Stand-in for the editor's project file and its tag-data screens for OMR_ETIP. The project file
// (project=FILE) keeps a driver's 16 extension-file slots between runs, as the editor keeps its
// project. WHAT "tags" opens the tag data of OMR_ETIP's extension file: add, rename and remove a
// tag data, count its references, remove the unused ones, add a tag with its address (single or
// array), and save into the slots and the project file; on closing it prints the tag data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.OMR_ETIP;
using DriverProperty = BradeVel.Drivers.OMR_ETIP.DriverProperty;

namespace BradeVel.EditorHost
{
	public static class ProjectFile
	{
		/// <summary>The file of a project=FILE argument, or null.</summary>
		private static string Name(string[] args)
		{
			string arg = Array.Find(args, delegate (string a) { return a.StartsWith("project="); });
			return arg == null ? null : arg.Substring(8);
		}

		/// <summary>Puts the slots kept in the project file ("slotN=base64" lines) into the driver's module.</summary>
		public static void Load(IDriverAPIs api, string[] args)
		{
			string file = Name(args);
			if (file == null || !File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				ulong size;
				api.SetExtFileData(ushort.Parse(line.Substring(4, eq - 4)), out size, Convert.FromBase64String(line.Substring(eq + 1)));
			}
		}

		public static void Save(IDriverAPIs api, string[] args)
		{
			string file = Name(args);
			if (file == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			for (ushort slot = 0; slot < 16; slot++)
			{
				ulong size;
				byte[] data;
				api.GetExtFileData(slot, out size, out data);
				if (size > 0)
				{
					lines.Add("slot" + slot + "=" + Convert.ToBase64String(data));
				}
			}
			File.WriteAllLines(file, lines.ToArray());
		}
	}

	/// <summary>The tag data screen of OMR_ETIP's extension file.</summary>
	public class OmrEtipTags : Form
	{
		private readonly IDriverAPIs m_api;
		private readonly string[] m_args;
		private EXTFile m_extFile;
		private ListView lvData = new ListView();
		private TextBox edName = new TextBox();

		public static int Run(BradeVel.BaseClasses.EditDriver.DriverProperty driver, IDriverAPIs api, string[] args)
		{
			using (OmrEtipTags screen = new OmrEtipTags((DriverProperty)driver, api, args))
			{
				screen.ShowDialog();
				foreach (string name in screen.m_extFile.GetDataNames())
				{
					TagData tagData;
					screen.m_extFile.GetTagData(name, out tagData);
					Console.WriteLine("{0} number={1} references={2} tags={3}", name, tagData.DataNumber, tagData.RrfCount, tagData.EntryCount);
					for (int i = 0; i < tagData.GetTagEntryCount(); i++)
					{
						TagEntry tag = tagData.GetTagEntry(i);
						Console.WriteLine("  {0} {1} {2} {3}", tag.TagName, (DATA_TYPE)tag.DataType, tag.ArrayCnt, tag.Address);
					}
				}
			}
			return 0;
		}

		private OmrEtipTags(DriverProperty driver, IDriverAPIs api, string[] args)
		{
			m_api = api;
			m_args = args;
			if (driver.m_extFile == null)
			{
				EXTFile extFile = new EXTFile(api);
				extFile.Load(ref extFile);
				driver.m_extFile = extFile;
			}
			m_extFile = driver.m_extFile;

			Text = "Tag data";
			ClientSize = new System.Drawing.Size(520, 300);
			lvData.Name = "lvData";
			lvData.View = View.Details;
			lvData.FullRowSelect = true;
			lvData.HideSelection = false;
			lvData.MultiSelect = false;
			lvData.SetBounds(8, 8, 380, 250);
			foreach (string column in new string[] { "Name", "Number", "References", "Tags" })
			{
				lvData.Columns.Add(column, 90);
			}
			edName.Name = "edName";
			edName.SetBounds(8, 268, 380, 21);
			Controls.Add(lvData);
			Controls.Add(edName);
			AddButton("Add", 0, delegate { Add(); });
			AddButton("Rename", 1, delegate { Rename(); });
			AddButton("Remove", 2, delegate { m_extFile.RemoveTagData(Selected()); });
			AddButton("Ref +", 3, delegate { m_extFile.UpdateRefCount(Selected(), true); });
			AddButton("Ref -", 4, delegate { m_extFile.UpdateRefCount(Selected(), false); });
			AddButton("Remove unused", 5, delegate { m_extFile.RemoveUnusedTagData(); }).Enabled = m_extFile.EnableDeleteUnusedTag;
			AddButton("Add tag...", 6, delegate { AddTag(); });
			AddButton("Save", 7, delegate
			{
				m_extFile.Save();
				ProjectFile.Save(m_api, m_args);
			});
			Button close = AddButton("Close", 8, delegate { });
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Fill();
		}

		private Button AddButton(string text, int row, Action action)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(400, 8 + row * 32, 110, 26);
			button.Click += delegate
			{
				action();
				Fill();
			};
			Controls.Add(button);
			return button;
		}

		/// <summary>Lists the tag data, keeping the selection.</summary>
		private void Fill()
		{
			string selected = Selected();
			lvData.Items.Clear();
			foreach (string name in m_extFile.GetDataNames())
			{
				TagData tagData;
				m_extFile.GetTagData(name, out tagData);
				lvData.Items.Add(new ListViewItem(new string[] { name, tagData.DataNumber.ToString(), tagData.RrfCount.ToString(), tagData.EntryCount.ToString() }))
					.Selected = name == selected;
			}
		}

		/// <summary>The selected tag data's name ("" when none is selected).</summary>
		private string Selected()
		{
			return lvData.SelectedItems.Count == 0 ? "" : lvData.SelectedItems[0].Text;
		}

		/// <summary>A tag data named as typed, or by default; its series is the model's.</summary>
		private void Add()
		{
			PLC_SERIES series = (PLC_SERIES)(Convert.ToUInt16(m_api["dev,model"]) & 0xFF);
			TagData tagData = new TagData(ref m_extFile, series == 0 ? PLC_SERIES.CS1 : series);
			tagData.DataName = edName.Text.Length > 0 ? edName.Text : m_extFile.GetDefaultDataName();
			m_extFile.DisplayMessageBox(Text, tagData.DataName, m_extFile.AddTagData(tagData));
		}

		/// <summary>The selected tag data under the name typed: a copy of it takes its place.</summary>
		private void Rename()
		{
			TagData tagData;
			if (edName.Text.Length == 0 || m_extFile.GetTagData(Selected(), out tagData) == -1)
			{
				return;
			}
			byte[] data;
			tagData.Save(out data, EDIT_TYPE.EDITED);
			TagData renamed = new TagData(ref m_extFile, tagData.GetPLCSeriesFromTagDataNumber());
			renamed.Load(ref data);
			renamed.DataName = edName.Text;
			m_extFile.DisplayMessageBox(Text, edName.Text, m_extFile.EditTagData(Selected(), renamed));
		}

		private void AddTag()
		{
			TagData tagData;
			if (m_extFile.GetTagData(Selected(), out tagData) != -1)
			{
				using (OmrEtipTagForm form = new OmrEtipTagForm(tagData))
				{
					form.ShowDialog(this);
				}
			}
		}
	}

	/// <summary>A new tag of a tag data: name, kind, data type, address (single or array) and comment.</summary>
	public class OmrEtipTagForm : Form
	{
		private readonly TagData m_tagData;
		private TextBox edTagName = new TextBox();
		private TextBox edComment = new TextBox();
		private CheckBox chkArray = new CheckBox();
		private TagEntryControl ctlEntry = new TagEntryControl();
		private TagEntryControl_Array ctlArray = new TagEntryControl_Array();

		public OmrEtipTagForm(TagData tagData)
		{
			m_tagData = tagData;
			Text = "Add tag";
			ClientSize = new System.Drawing.Size(420, 190);
			edTagName.Name = "edTagName";
			edTagName.SetBounds(8, 8, 200, 21);
			chkArray.Name = "chkArray";
			chkArray.Text = "Array";
			chkArray.SetBounds(216, 8, 80, 21);
			chkArray.CheckedChanged += delegate
			{
				ctlArray.Visible = chkArray.Checked;
				ctlEntry.Visible = !chkArray.Checked;
			};
			ctlEntry.Location = ctlArray.Location = new System.Drawing.Point(4, 36);
			ctlArray.Visible = false;
			edComment.Name = "edComment";
			edComment.SetBounds(8, 112, 400, 21);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(246, 150, 78, 26);
			ok.Click += delegate { Register(); };
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(332, 150, 78, 26);
			Controls.AddRange(new Control[] { edTagName, chkArray, ctlEntry, ctlArray, edComment, ok, cancel });
			CancelButton = cancel;
		}

		private void Register()
		{
			TagEntryControl ctl = chkArray.Checked ? ctlArray : ctlEntry;
			TagEntry tagEntry;
			uint errID = 0;
			TAG_STATUS status = m_tagData.CreateTagEntry(edTagName.Text, (ushort)ctl.DataType, chkArray.Checked ? ctlArray.ArrayCnt : (ushort)0,
				0, 0, 0, 0, 0, false, ctl.Address, edComment.Text, ctl.ValKind, CX_LINK.NOT_LINK, out tagEntry);
			if (status == TAG_STATUS.SUCCESS)
			{
				status = m_tagData.AddTagEntry(tagEntry, out errID);
			}
			if (status != TAG_STATUS.SUCCESS)
			{
				m_tagData.DisplayMessageBox(Text, edTagName.Text, status, errID);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
