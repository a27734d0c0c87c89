using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.OMR_ETIP;
using BradeVel.EditorHost;
using Xunit;
using DriverProperty = BradeVel.Drivers.OMR_ETIP.DriverProperty;

namespace BradeVel.Drivers.Tests
{
	/// <summary>Copying tags with screens between OMR_ETIP projects (the example host's "copy") and the
	/// rename-conflict dialog.</summary>
	public class OmrEtipMergeTests : IDisposable
	{
		private readonly List<string> m_files = new List<string>();

		public void Dispose()
		{
			m_files.ForEach(File.Delete);
		}

		/// <summary>The OMR_ETIP APIs of a fresh driver, with the project file's slots.</summary>
		private static DriverAPIs Load(string project)
		{
			IDriverAPIs api = new DriverProperty().DriverAPIs(Host.NewId());
			ProjectFile.Load(api, new string[] { "project=" + project });
			return (DriverAPIs)api;
		}

		/// <summary>A project file with one tag data (numbered 0, 1, ...) per list of tags; a tag is
		/// "name|type|kind|count|start|address", parts left out at the end being UINT, global,
		/// 0, 0, "".</summary>
		private string Project(PLC_SERIES series, params string[][] tagData)
		{
			string project = Path.GetTempFileName();
			m_files.Add(project);
			DriverAPIs api = Load(project);
			EXTFile extFile = new EXTFile(api);
			extFile.Load(ref extFile);
			foreach (string[] tags in tagData)
			{
				TagData data = new TagData(ref extFile, series);
				data.DataName = extFile.GetDefaultDataName();
				Assert.Equal(TAG_STATUS.SUCCESS, extFile.AddTagData(data));
				foreach (string tag in tags)
				{
					string[] p = (tag + "||||||").Split('|');
					TagEntry entry;
					uint errID;
					Assert.Equal(TAG_STATUS.SUCCESS, data.CreateTagEntry(p[0], p[1] == "" ? (ushort)DATA_TYPE.UINT : ushort.Parse(p[1]),
						p[3] == "" ? (ushort)0 : ushort.Parse(p[3]), 0, 0, p[4] == "" ? (ushort)0 : ushort.Parse(p[4]), 0, 0, false, p[5], "",
						p[2] == "" ? VAL_KIND.GLOBAL : (VAL_KIND)ushort.Parse(p[2]), CX_LINK.NOT_LINK, out entry));
					Assert.Equal(TAG_STATUS.SUCCESS, data.AddTagEntry(entry, out errID));
				}
			}
			extFile.Save();
			ProjectFile.Save(api, new string[] { "project=" + project });
			return project;
		}

		/// <summary>The tags of the project's tag data 0 as "name address", sorted.</summary>
		private static string Tags(string project)
		{
			DriverAPIs api = Load(project);
			EXTFile extFile = new EXTFile(api);
			extFile.Load(ref extFile);
			TagData data;
			extFile.GetTagData(0, out data);
			List<string> tags = new List<string>();
			for (int i = 0; i < data.GetTagEntryCount(); i++)
			{
				tags.Add(data.GetTagEntry(i).TagName + " " + data.GetTagEntry(i).Address);
			}
			tags.Sort(StringComparer.Ordinal);
			return String.Join(",", tags.ToArray());
		}

		private static string Copy(Action<Form> drive, string source, string target, string model, params string[] addresses)
		{
			List<string> args = new List<string>(new string[] { "OMR_ETIP", "copy", source, target, model });
			args.AddRange(addresses);
			return Host.Run(drive ?? delegate (Form form) { Host.Click(form, "Cancel"); }, args.ToArray());
		}

		private static ListViewItem Row(Form dialog, string tagName)
		{
			foreach (ListViewItem row in Host.Find<ListView>(dialog, "lvRename").Items)
			{
				if (row.SubItems[1].Text == tagName)
				{
					return row;
				}
			}
			return null;
		}

		// ---- the jobs, run from the example host ----

		[Theory]
		[InlineData("0x0101", 2, "[PLC]Motor", "[PLC]Motor.1", "[PLC]Level[3].2", "[PLC]Ghost", "[PLC]D00001")]
		[InlineData("0x0102", 3, "[PLC]Axis.Speed.0", "[PLC]Level[3]", "[PLC]motor", "[PLC]Ghost")]
		[InlineData("0x0102", 1, "[PLC]Arr[2].X")]
		public void ObtainGivesOneEntryPerTagOfTheModelsTagData(string model, int count, params string[] addresses)
		{
			string source = Project(PLC_SERIES.CS1, new string[] { "Ghost" }, new string[] { "Motor|1|0|0|0|D00001", "Level|1|0|10", "Axis", "Arr|1|0|3" });
			string target = Project(PLC_SERIES.CS1, new string[] { "Ghost" }, new string[] { "Pump" });
			string output = Copy(null, source, target, model, addresses);
			Assert.StartsWith("NeedExtraSoftPLCInfo True\nObtainExtraSoftPLCInfo 0 OMR_ETIP " + count + " tags\n", output);
		}

		[Fact]
		public void MergeAddsMissingTagsAndSavesThemThenFindsNothingToAdd()
		{
			string source = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00001", "Speed" });
			string target = Project(PLC_SERIES.CS1, new string[] { "Pump" });
			string first = Copy(null, source, target, "1", "[PLC]Motor", "[PLC]Speed.3");
			string second = Copy(null, source, target, "1", "[PLC]Motor", "[PLC]Speed.3");
			Assert.Equal("NeedExtraSoftPLCInfo True\nObtainExtraSoftPLCInfo 0 OMR_ETIP 2 tags\nMergeExtraSoftPLCInfo 1\n[PLC]Motor\n[PLC]Speed.3\n", first);
			Assert.Equal("Motor D00001,Pump ,Speed ", Tags(target));
			Assert.Contains("MergeExtraSoftPLCInfo 0\n", second);
		}

		[Fact]
		public void ClashingTagIsAddedUnderTheNameTheDialogProposesAndTheAddressesFollow()
		{
			string source = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00002", "Speed" });
			string target = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00001", "Motor1" });
			string shown = null;
			string output = Copy(delegate (Form dialog)
			{
				ListView rows = Host.Find<ListView>(dialog, "lvRename");
				shown = rows.Items.Count + ":";
				foreach (ListViewItem.ListViewSubItem cell in rows.Items[0].SubItems)
				{
					shown += cell.Text + "|";
				}
				Host.Click(dialog, "OK");
			}, source, target, "1", "[PLC]Motor", "[PLC]Speed", "[Motor]Motor.1");
			Assert.Equal("1:Motor2|Motor|UINT|0|D00002|Global|OFF||", shown);
			Assert.EndsWith("MergeExtraSoftPLCInfo 1\n[PLC]Motor2\n[PLC]Speed\n[Motor]Motor2.1\n", output);
			Assert.Equal("Motor D00001,Motor1 ,Motor2 D00002,Speed ", Tags(target));
		}

		// ---- the dialog's checks and the merge's refusals ----

		[Theory]
		[InlineData("9Pump", "Tag name conflict|The tag name is not valid")]
		[InlineData("PPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP", "Tag name conflict|The tag name of a global tag is at most 48 bytes (24 double-byte characters).")]
		[InlineData("MOTOR", "Tag name conflict|The tag \"MOTOR\" clashes with another tag.")]
		public void DialogRefusesABadNameReopensItsRowAndCancelEndsTheMergeWith100(string name, string message)
		{
			string source = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00002", "Pump|1|0|0|0|D00003", "Speed" });
			string target = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00001", "Pump|1|0|0|0|D00001" });
			string seen = null, selected = null, edited = null;
			string output = Copy(delegate (Form dialog)
			{
				ListView rows = Host.Find<ListView>(dialog, "lvRename");
				rows.BeforeLabelEdit += delegate (object sender, LabelEditEventArgs e) { edited = rows.Items[e.Item].SubItems[1].Text; };
				Row(dialog, "Pump").Text = name;
				Modal.Message(delegate (string box) { seen = box; });
				Host.Click(dialog, "OK");
				selected = rows.SelectedItems.Count == 1 ? rows.SelectedItems[0].SubItems[1].Text : null;
				Host.Click(dialog, "Cancel");
			}, source, target, "1", "[PLC]Motor", "[PLC]Pump", "[PLC]Speed");
			Assert.StartsWith(message, seen);
			Assert.Equal("Pump", selected);
			Assert.Equal("Pump", edited);
			Assert.EndsWith("MergeExtraSoftPLCInfo 100\n[PLC]Motor\n[PLC]Pump\n[PLC]Speed\n", output);
			TagData data;
			DriverProperty.DrvProperty.m_extFile.GetTagData(0, out data);
			Assert.Equal(2, data.GetTagEntryCount());
		}

		[Theory]
		[InlineData(PLC_SERIES.CS1, DATA_TYPE.WORD, 0, "0", 100)]
		[InlineData(PLC_SERIES.OMR_ETIP_EN_MODEL_CJ2, DATA_TYPE.WORD, 0, "0", 1)]
		[InlineData(PLC_SERIES.CS1, DATA_TYPE.UINT, 1, "1", 100)]
		[InlineData(PLC_SERIES.CS1, DATA_TYPE.UINT, 1, "0", 1)]
		public void MergeRefusesTypesTheTargetSeriesDoesNotTakeAndArraysNotStartingAtZero(PLC_SERIES series, DATA_TYPE type, int start, string zero, int result)
		{
			string source = Project(PLC_SERIES.CS1, new string[] { "Motor|" + (ushort)type + "|0|10|" + start });
			string target = Project(series, new string[] { "Pump" });
			string output = Copy(null, source, target, "1", "[PLC]Motor[2]", "[lan],startarrayindexzero=" + zero);
			Assert.Contains("MergeExtraSoftPLCInfo " + result + "\n", output);
		}

		[Fact]
		public void MergeRefusesABufferWithAWrongHeader()
		{
			string[] addresses = new string[] { "[PLC]Motor" };
			string target = Project(PLC_SERIES.CS1, new string[] { "Pump" });
			byte[] data;
			Load(Project(PLC_SERIES.CS1, new string[] { "Motor" })).ObtainExtraSoftPLCInfo(1, addresses, out data);
			data[2] = (byte)'N';
			Assert.Equal(100u, Load(target).MergeExtraSoftPLCInfo(1, addresses, data));
		}

		[Theory]
		[InlineData(0, new string[] { "[PLC]Motor" })]
		[InlineData(32513, new string[] { "[PLC]Motor" })]
		[InlineData(0x0001, new string[0])]
		[InlineData(0x0501, new string[] { "[PLC]Motor" })]
		public void ObtainGivesNoDataForExcludedModelsNoAddressesOrNoTagData(int model, string[] addresses)
		{
			DriverAPIs api = Load(Project(PLC_SERIES.CS1, new string[] { "Motor" }));
			byte[] data;
			Assert.Equal(model != 0 && model != 32513, api.NeedExtraSoftPLCInfo((ushort)model));
			Assert.Equal(0u, api.ObtainExtraSoftPLCInfo((ushort)model, addresses, out data));
			Assert.Null(data);
		}

		[Fact]
		public void DisableCopyPasteAddTagAddsNothingButStillRewritesTheAddresses()
		{
			string opt = Path.Combine(Path.GetDirectoryName(typeof(EXTFile).Assembly.Location), "OMR_ETIP.opt");
			File.WriteAllText(opt, "[PLC_SETTING]\nDisableCopyPasteAddTag=1\n");
			try
			{
				string source = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00002", "Speed" });
				string target = Project(PLC_SERIES.CS1, new string[] { "Motor|1|0|0|0|D00001" });
				string output = Copy(delegate (Form dialog) { Host.Click(dialog, "OK"); }, source, target, "1", "[PLC]Motor", "[PLC]Speed");
				Assert.EndsWith("MergeExtraSoftPLCInfo 2\n[PLC]Motor1\n[PLC]Speed\n", output);
				TagData data;
				DriverProperty.DrvProperty.m_extFile.GetTagData(0, out data);
				Assert.Equal(1, data.GetTagEntryCount());
			}
			finally
			{
				File.Delete(opt);
			}
		}
	}
}
