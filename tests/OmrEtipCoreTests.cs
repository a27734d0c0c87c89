/*
 * Tests the OMR_ETIP driver's device pages, the address dialog of a tag entry, the tag data kept
 * in the extension file, and the naming and address rules for tag entries. Each test gets a fresh
 * DriverProperty and host form, and works through the property store of driver id 1. Device pages
 * are built with NewGUI from the store's model and address; DoDataExchange(false) loads them and
 * DoDataExchange(true) saves them, returning 0 on success or 0xFFFFFFFF on failure. Tag data must
 * be saved through EXTFile.Save before a new EXTFile or page can see it. A few tests run the
 * example host instead and check its printed output.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.OMR_ETIP;
using Xunit;
using DriverProperty = BradeVel.Drivers.OMR_ETIP.DriverProperty;

namespace BradeVel.Drivers.Tests
{
	public class OmrEtipCoreTests : IDisposable
	{
		private readonly DriverProperty m_driver = new DriverProperty();
		private readonly IDriverAPIs m_api;
		private readonly Form m_form = new Form();

		public OmrEtipCoreTests()
		{
			// Every store read and write in these tests goes through this API of driver id 1.
			m_api = m_driver.DriverAPIs(1);
		}

		public void Dispose()
		{
			m_form.Dispose();
		}

		/// <summary>An extension file of the driver's module, loaded from its slots.</summary>
		private EXTFile ExtFile()
		{
			// Load fills the new object from what the store last saved, so each call sees the data
			// saved by earlier calls, not unsaved edits.
			EXTFile extFile = new EXTFile(m_api);
			extFile.Load(ref extFile);
			return extFile;
		}

		/// <summary>Adds a tag data with tags "name:type:kind" (kind 0 global, 1 public) and saves it.</summary>
		private TagData AddTagData(EXTFile extFile, PLC_SERIES series, string name, params string[] tags)
		{
			TagData tagData = new TagData(ref extFile, series);
			tagData.DataName = name;
			Assert.Equal(TAG_STATUS.SUCCESS, extFile.AddTagData(tagData));
			foreach (string tag in tags)
			{
				// Splits the "name:type:kind" text: the type is parsed as a ushort, and the kind
				// is cast to VAL_KIND. Each entry is created with no array, no address and no
				// comment, and is not linked.
				string[] part = tag.Split(':');
				TagEntry entry;
				uint errID;
				Assert.Equal(TAG_STATUS.SUCCESS, tagData.CreateTagEntry(part[0], ushort.Parse(part[1]), 0, 0, 0, 0, 0, 0, false, "", "",
					(VAL_KIND)ushort.Parse(part[2]), CX_LINK.NOT_LINK, out entry));
				Assert.Equal(TAG_STATUS.SUCCESS, tagData.AddTagEntry(entry, out errID));
			}
			// The save writes the data to the store; without it, later ExtFile() calls and pages
			// would not see the new tag data.
			extFile.Save();
			return tagData;
		}

		/// <summary>The page of the group, shown in a form, loaded from the store.</summary>
		private TagDeviceControl Page(string group, string model, string address, out uint loaded)
		{
			// Model and address must be in the store before NewGUI, because the page reads them
			// when it loads.
			m_api["dev,model"] = model;
			m_api["dev,address"] = address;
			TagDeviceControl page = (TagDeviceControl)m_driver.NewGUI(1, group);
			m_form.Controls.Clear();
			m_form.Controls.Add(page);
			// Control.Visible reads false while the parent form is hidden, so the form is shown
			// before any test checks a button's visibility.
			m_form.Show();
			// Loads the page from the store; the result is 0 on success and 0xFFFFFFFF on failure,
			// and some tests assert on it.
			loaded = page.DoDataExchange(false);
			return page;
		}

		private static T Get<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		// ---- the jobs, run as the example host runs them ----

		[Fact]
		public void DevicePageEnterSavesTheCanonicalAddressAndCloses()
		{
			string output = Host.Run(delegate (Form form)
			{
				// Area W, Clear, then 1 and 2 give W012: W numbers are padded to three digits and
				// replace the stored D00005.
				Get<ComboBox>(form, "ComboDeviceType").Text = "W";
				Get<Button>(form, "BtnClr").PerformClick();
				Get<Button>(form, "Btn1").PerformClick();
				Get<Button>(form, "Btn2").PerformClick();
				Get<Button>(form, "BtnEnt").PerformClick();
			}, "OMR_ETIP", "guiworddevice", "dev,model=1", "dev,address=D00005");
			Assert.Equal("dev,address=W012\n", output);
		}

		[Fact]
		public void SystemPageOfACS1ModelSavesADAddressAndRefusesOtherText()
		{
			string shown = null;
			string output = Host.Run(delegate (Form form)
			{
				ComboBox combo = Get<ComboBox>(form, "ComboDeviceType");
				TextBox edit = Get<TextBox>(form, "EditAddress");
				// For model 1 the system page offers only area D, and it shows the stored number
				// 00010 without the area.
				shown = combo.Items.Count + "|" + combo.Text + "|" + edit.Text;
				edit.Text = "abc";
				// Non-numeric text is refused, and the form stays open; only the valid 00020 is
				// saved, as D00020.
				Host.Click(form, "OK");
				Assert.True(form.Visible);
				edit.Text = "00020";
				Host.Click(form, "OK");
			}, "OMR_ETIP", "guidsystemdevice", "dev,model=1", "dev,address=D00010");
			Assert.Equal("1|D|00010", shown);
			Assert.Equal("dev,address=D00020\n", output);
		}

		[Fact]
		public void TagEntryAddressDialogWritesTheNormalisedAddressBack()
		{
			TagEntryControl entry = new TagEntryControl();
			entry.DataType = DATA_TYPE.BOOL;
			entry.Address = "0000.01";
			string shown = null;
			// The dialog is armed before bnAddress is clicked, because that click blocks until the
			// dialog closes. The dialog shows the BOOL address as area ... and number 0000.01; D
			// with 10.2 comes back as D00010.02, with the bit padded to two digits.
			Modal.When(delegate (Form f) { return f is DeviceInput; }, delegate (Form dialog)
			{
				shown = Get<ComboBox>(dialog, "ComboDeviceType").Text + "|" + Get<TextBox>(dialog, "EditAddress").Text;
				Get<ComboBox>(dialog, "ComboDeviceType").Text = "D";
				Get<TextBox>(dialog, "EditAddress").Text = "10.2";
				Get<Button>(dialog, "BtnEnt").PerformClick();
			});
			Get<Button>(entry, "bnAddress").PerformClick();
			Assert.Equal("...|0000.01", shown);
			Assert.Equal("D00010.02", entry.Address);
		}

		[Fact]
		public void ExtensionFileTagDataOutlivesTheRun()
		{
			string project = Path.GetTempFileName();
			try
			{
				Host.Run(delegate (Form screen)
				{
					// Add opens the tag form modally, so this timer must be armed before the
					// click. The first run saves into the project file; the second run only reads
					// it back and prints it.
					Modal.When(delegate (Form f) { return f is BradeVel.EditorHost.OmrEtipTagForm; }, delegate (Form add)
					{
						Get<TextBox>(add, "edTagName").Text = "Motor";
						Host.Click(add, "OK");
					});
					Host.Click(screen, "Add");
					// A tag data row must be selected before Add tag... and Ref + can act on it.
					Get<ListView>(screen, "lvData").Items[0].Selected = true;
					Host.Click(screen, "Add tag...");
					Host.Click(screen, "Ref +");
					Host.Click(screen, "Save");
					Host.Click(screen, "Close");
				}, "OMR_ETIP", "tags", "dev,model=1", "project=" + project);
				string output = Host.Run(delegate (Form screen) { Host.Click(screen, "Close"); }, "OMR_ETIP", "tags", "project=" + project);
				Assert.Equal("TagData1 number=0 references=1 tags=1\n  Motor WORD 0 \n", output);
			}
			finally
			{
				File.Delete(project);
			}
		}

		[Fact]
		public void DriverAPIsRelaysToTheNativeModuleInA64BitProcess()
		{
			// An IntPtr size of 8 shows that this is a 64-bit process.
			Assert.Equal(8, IntPtr.Size);
			DriverAPIs api = (DriverAPIs)m_api;
			api["[lan],tagcapacity"] = "2.5";
			Assert.Equal("2.5", api["[lan],tagcapacity"]);
			uint count;
			string key, value;
			ushort size;
			// The [lan] section reports 3 properties; its entry at index 1 is tagcapacity, whose
			// default is 64 and whose size is 4. A return of 0 means success.
			Assert.Equal(0u, api.EnumPropertyCount("[lan]", out count));
			Assert.Equal(0u, api.EnumProperty("[lan]", 1, out key));
			Assert.Equal(0u, api.GetDefaultProperty(key, out value));
			Assert.Equal(0u, api.GetPropertySize(key, out size));
			Assert.Equal("3 [lan],tagcapacity 64 4", count + " " + key + " " + value + " " + size);
			byte[] d10, d25, last;
			string text;
			long offset;
			// The lower-case text d10 is parsed; offset 15 from it gives D00025, comparing the two
			// addresses gives back 15, and D10's last address has the same device type.
			Assert.Equal(0u, api.StringToDeviceItem(1, "d10", out d10, false));
			Assert.Equal(0u, api.GetDeviceItemFromOffset(1, d10, 15, out d25, 2));
			Assert.Equal(0u, api.DeviceItemToString(1, d25, out text, false));
			Assert.Equal(0u, api.CompareDeviceItem(1, d10, d25, out offset, 2));
			Assert.Equal(0u, api.GetLastAddress(1, d10, out last, 2));
			Assert.Equal("D00025 15 True", text + " " + offset + " " + api.IsSameDeviceType(d10, last));
			ulong stored, read;
			// The 70000-byte buffer is larger than a 16-bit length can hold. Setting its last byte
			// to 7 shows that the whole buffer came back from slot 3.
			byte[] data = new byte[70000], back;
			data[69999] = 7;
			Assert.Equal(0u, api.SetExtFileData(3, out stored, data));
			Assert.Equal(0u, api.GetExtFileData(3, out read, out back));
			Assert.Equal(70000ul, read);
			Assert.Equal(7, back[69999]);
		}

		// ---- the device pages ----

		[Theory]
		[InlineData("guibitdevice", 37, true)]
		[InlineData("guiworddevice", 36, false)]
		public void DevicePageListsTheGroupsAreas(string group, int areas, bool tkbAndDot)
		{
			uint loaded;
			// For model 1 the bit page lists 37 areas, including TKB, and shows the dot key; the
			// word page lists 36 areas and has neither.
			TagDeviceControl page = Page(group, "1", null, out loaded);
			ComboBox combo = Get<ComboBox>(page, "ComboDeviceType");
			Assert.Equal(areas, combo.Items.Count);
			Assert.Equal(tkbAndDot, combo.Items.Contains("TKB"));
			Assert.Equal(tkbAndDot, Get<Button>(page, "BtnDot").Visible);
		}

		[Fact]
		public void DevicePageKeypadTypesBacksAndClears()
		{
			uint loaded;
			TagDeviceControl page = Page("guibitdevice", "1", "...0000.00", out loaded);
			TextBox edit = Get<TextBox>(page, "EditAddress");
			Get<Button>(page, "BtnClr").PerformClick();
			// Back removes the 9 just typed, leaving 1AF.
			foreach (string key in new string[] { "Btn1", "BtnA", "BtnF", "BtnDot", "Btn9", "BtnBack" })
			{
				Get<Button>(page, key).PerformClick();
			}
			Assert.Equal("1AF.", edit.Text);
			Get<Button>(page, "BtnClr").PerformClick();
			Assert.Equal("", edit.Text);
		}

		[Theory]
		[InlineData("guiworddevice", null, "12")]
		[InlineData("guiworddevice", "D", "99999")]
		[InlineData("guiworddevice", "D", "1.2")]
		[InlineData("guiworddevice", "W", "1A")]
		[InlineData("guibitdevice", "...", "1.16")]
		public void DevicePageSaveFailsWithoutAreaOrValidNumber(string group, string area, string number)
		{
			uint loaded;
			TagDeviceControl page = Page(group, "1", "D00005", out loaded);
			ComboBox combo = Get<ComboBox>(page, "ComboDeviceType");
			// The combo is cleared before the area text is set, so the no-area case really has no
			// area. The failing numbers are: no area; 99999 and 1.2 for D; non-decimal 1A for W;
			// and bit 16 on a bit page.
			combo.SelectedIndex = -1;
			if (area != null)
			{
				combo.Text = area;
			}
			Get<TextBox>(page, "EditAddress").Text = number;
			Assert.Equal(0xFFFFFFFF, page.DoDataExchange(true));
			// A failed save leaves the stored address unchanged.
			Assert.Equal("D00005", m_api["dev,address"]);
		}

		[Theory]
		[InlineData("Motor", 0u, "Motor")]
		[InlineData("motor", 0xFFFFFFFF, null)]
		[InlineData("Pump", 0xFFFFFFFF, null)]
		[InlineData("D100", 0xFFFFFFFF, null)]
		public void DevicePageTagModeTakesOnlyTagsOfTheModelsTagData(string tag, uint result, string saved)
		{
			// Motor is a public tag (kind 1), and its exact case is required. Lowercase motor, the
			// unknown Pump and the address-like D100 are all refused, and the stored address stays
			// D00005.
			AddTagData(ExtFile(), PLC_SERIES.CS1, "Line", "Motor:1:1");
			uint loaded;
			TagDeviceControl page = Page("guiworddevice", "1", "D00005", out loaded);
			RadioButton tagMode = Get<RadioButton>(page, "rdSpecTag");
			Assert.True(tagMode.Enabled);
			tagMode.Checked = true;
			page.TagName = tag;
			Assert.Equal(result, page.DoDataExchange(true));
			Assert.Equal(saved ?? "D00005", m_api["dev,address"]);
		}

		[Theory]
		[InlineData("guiworddevice", "Motor", true, "", "Motor")]
		[InlineData("guiworddevice", "w10", false, "W", "010")]
		[InlineData("guiworddevice", "12AB", false, "D", "00000")]
		[InlineData("guibitdevice", "12.3", false, "...", "0012.03")]
		[InlineData("guibitdevice", "W0.0.0", false, "...", "0000.00")]
		public void DevicePageLoadsAStoredAddressOrTagIntoItsMode(string group, string stored, bool tagMode, string area, string shown)
		{
			// A stored tag name loads into tag mode. Other text loads as an address: w10 gives W
			// 010, unparsable 12AB falls back to D 00000, and on a bit page 12.3 gives ... 0012.03
			// while W0.0.0 gives ... 0000.00.
			AddTagData(ExtFile(), PLC_SERIES.CS1, "Line", "Motor:1:1");
			uint loaded;
			TagDeviceControl page = Page(group, "1", stored, out loaded);
			Assert.Equal(0u, loaded);
			Assert.Equal(tagMode, Get<RadioButton>(page, "rdSpecTag").Checked);
			Assert.Equal(area, tagMode ? "" : Get<ComboBox>(page, "ComboDeviceType").Text);
			Assert.Equal(shown, tagMode ? page.TagName : Get<TextBox>(page, "EditAddress").Text);
		}

		[Theory]
		[InlineData("0", true)]
		[InlineData("257", false)]
		public void DevicePageWithoutModelOrTagDataTakesAddressesOnly(string model, bool tagData)
		{
			// Model 0 with tag data, or model 257 without any, both disable tag mode and leave the
			// address mode checked.
			if (tagData)
			{
				AddTagData(ExtFile(), PLC_SERIES.CS1, "Line", "Motor:1:1");
			}
			uint loaded;
			TagDeviceControl page = Page("guiworddevice", model, "D00001", out loaded);
			Assert.False(Get<RadioButton>(page, "rdSpecTag").Enabled);
			Assert.True(Get<RadioButton>(page, "rdSpecAddress").Checked);
		}

		[Fact]
		public void DevicePageOfTheNJSeriesTakesTagsOnly()
		{
			uint loaded;
			// Model 2 accepts tags only. With no tag data yet the load fails, and the tag picker
			// button is disabled.
			TagDeviceControl page = Page("guibitdevice", "2", "Lamp", out loaded);
			Assert.Equal(0xFFFFFFFF, loaded);
			Assert.False(Get<Button>(page, "bnTagName").Enabled);

			AddTagData(ExtFile(), PLC_SERIES.OMR_ETIP_EN_MODEL_NJ, "NJ", "Lamp:0:1", "Unit:0:0");
			// m_extFile is cleared so that the driver reads the tag data just saved instead of
			// keeping its earlier extension file.
			m_driver.m_extFile = null;
			page = Page("guibitdevice", "2", "Lamp.Out", out loaded);
			Assert.Equal(0u, loaded);
			Assert.False(Get<RadioButton>(page, "rdSpecAddress").Enabled);
			Assert.Equal("Lamp.Out", page.TagName);
			// Unit is a global tag (kind 0), so lowercase unit matches it and is saved with the
			// tag's own case. Lamp.Out loads as a member path of Lamp. Address texts are refused
			// and leave Unit stored.
			page.TagName = "unit";
			Assert.Equal(0u, page.DoDataExchange(true));
			Assert.Equal("Unit", m_api["dev,address"]);
			foreach (string area in new string[] { "D00100", "W3.2" })
			{
				page.TagName = area;
				Assert.Equal(0xFFFFFFFF, page.DoDataExchange(true));
				Assert.Equal("Unit", m_api["dev,address"]);
			}
			Assert.IsType<TagDeviceControl>(m_driver.NewGUI(1, "guidsystemdevice"));
		}

		[Fact]
		public void TagPickerListsTheGroupsTagsAndHandsOverTheChoice()
		{
			AddTagData(ExtFile(), PLC_SERIES.CS1, "Line", "Motor:1:1", "Lamp:0:1", "Valve:0:0");
			uint loaded;
			TagDeviceControl page = Page("guibitdevice", "1", "...0000.00", out loaded);
			string listed = null;
			// The picker for a bit page lists only the entries of type 0, so Motor is left out.
			// Picking row 1 hands Valve back to the page.
			Modal.When(delegate (Form f) { return f is TagInput; }, delegate (Form picker)
			{
				ListView list = Get<ListView>(picker, "lvTag");
				foreach (ListViewItem item in list.Items)
				{
					listed += item.Text + " ";
				}
				list.Items[1].Selected = true;
				Host.Click(picker, "OK");
			});
			// Tag mode is turned on first, so that the tag name button can act.
			Get<RadioButton>(page, "rdSpecTag").PerformClick();
			Get<Button>(page, "bnTagName").PerformClick();
			Assert.Equal("Lamp Valve ", listed);
			Assert.Equal("Valve", page.TagName);
		}

		// ---- the address dialog of a tag entry ----

		[Theory]
		[InlineData(VAL_KIND.PUBLIC, DATA_TYPE.BOOL, true, "T C TKB")]
		[InlineData(VAL_KIND.PUBLIC, DATA_TYPE.WORD, false, "T C")]
		[InlineData(VAL_KIND.PUBLIC, DATA_TYPE.REAL, false, "")]
		[InlineData(VAL_KIND.GLOBAL, DATA_TYPE.BOOL, true, "")]
		public void AddressDialogOffersTheAreasTheTagAllows(VAL_KIND kind, DATA_TYPE type, bool array, string limited)
		{
			// The array constructor is chosen by casting to TagEntryControl_Array. Public BOOL
			// arrays get T, C and TKB, public WORD gets T and C, and public REAL or global tags
			// get none of these. The default area is ... for BOOL and D otherwise.
			TagEntryControl entry = array ? new TagEntryControl_Array() : new TagEntryControl();
			entry.ValKind = kind;
			entry.DataType = type;
			using (DeviceInput dialog = array ? new DeviceInput((TagEntryControl_Array)entry, type == DATA_TYPE.BOOL) : new DeviceInput(entry, type == DATA_TYPE.BOOL))
			{
				ComboBox combo = Get<ComboBox>(dialog, "ComboDeviceType");
				string offered = "";
				foreach (string area in new string[] { "T", "C", "TKB", "TK", "IR", "DR" })
				{
					offered += combo.Items.Contains(area) ? area + " " : "";
				}
				Assert.Equal(limited, offered.Trim());
				Assert.Equal(type == DATA_TYPE.BOOL ? "..." : "D", combo.Text);
			}
		}

		[Fact]
		public void AddressDialogEscapeLeavesTheAddress()
		{
			TagEntryControl entry = new TagEntryControl();
			entry.Address = "D00007";
			Modal.When(delegate (Form f) { return f is DeviceInput; }, delegate (Form dialog)
			{
				Get<TextBox>(dialog, "EditAddress").Text = "8";
				// ProcessDialogKey is protected, so Escape is sent by reflection; the typed 8 is
				// dropped, and D00007 is kept.
				typeof(DeviceInput).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { Keys.Escape });
			});
			Get<Button>(entry, "bnAddress").PerformClick();
			Assert.Equal("D00007", entry.Address);
		}

		// ---- the extension file's tag data ----

		[Fact]
		public void TagDataCountNameNumberAndRenameRules()
		{
			EXTFile extFile = ExtFile();
			// The first 16 tag data get numbers 0 to 15, and the 17th is refused with
			// COUNT_OVERFLLOW.
			for (int i = 0; i < 16; i++)
			{
				TagData tagData = new TagData(ref extFile, PLC_SERIES.CS1);
				tagData.DataName = extFile.GetDefaultDataName();
				Assert.Equal(TAG_STATUS.SUCCESS, extFile.AddTagData(tagData));
				Assert.Equal(i, tagData.DataNumber);
			}
			TagData more = new TagData(ref extFile, PLC_SERIES.CS1);
			more.DataName = "More";
			Assert.Equal(TAG_STATUS.COUNT_OVERFLLOW, extFile.AddTagData(more));
			// Names are matched case-insensitively, so tagdata4 removes TagData4. The default name
			// and the new data number both take the lowest free value: TagData2 and 1.
			extFile.RemoveTagData("tagdata4");
			extFile.RemoveTagData("TagData2");
			Assert.Equal("TagData2", extFile.GetDefaultDataName());
			more.DataName = "TAGDATA1";
			Assert.Equal(TAG_STATUS.ALREADY_EXISTS, extFile.AddTagData(more));
			more.DataName = "More";
			Assert.Equal(TAG_STATUS.SUCCESS, extFile.AddTagData(more));
			Assert.Equal(1, more.DataNumber);
			TagData renamed = new TagData(ref extFile, PLC_SERIES.CS1);
			renamed.DataName = "TagData3";
			// A rename onto a taken name, or from an unknown name, fails. MORE finds More
			// case-insensitively, and the renamed data keeps number 1.
			Assert.Equal(TAG_STATUS.ALREADY_EXISTS, extFile.EditTagData("More", renamed));
			renamed.DataName = "Renamed";
			Assert.Equal(TAG_STATUS.NOT_EXISTS, extFile.EditTagData("Gone", renamed));
			Assert.Equal(TAG_STATUS.SUCCESS, extFile.EditTagData("MORE", renamed));
			Assert.Equal(1, renamed.DataNumber);
		}

		[Theory]
		[InlineData(DialogResult.Yes, "Used")]
		[InlineData(DialogResult.No, "Used Unused")]
		public void UnusedTagDataGoAfterConfirmation(DialogResult answer, string left)
		{
			EXTFile extFile = ExtFile();
			AddTagData(extFile, PLC_SERIES.CS1, "Used", "A:1:0");
			AddTagData(extFile, PLC_SERIES.CS1, "Unused", "B:1:0");
			extFile.UpdateRefCount("Used", true);
			extFile.UpdateRefCount("Unused", false);
			Assert.Equal(1, extFile.GetRefCount("Used"));
			Assert.Equal(0, extFile.GetRefCount("Unused"));
			// The removal asks through a message box; the button is matched on its text with &
			// removed. Yes removes the data whose reference count is 0 and returns true; No keeps
			// both and returns false.
			Modal.When(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; }, delegate (Form box)
			{
				foreach (Control button in box.Controls)
				{
					if (button is Button && button.Text.Replace("&", "") == answer.ToString())
					{
						((Button)button).PerformClick();
					}
				}
			});
			Assert.Equal(answer == DialogResult.Yes, extFile.RemoveUnusedTagData());
			Assert.Equal(left, String.Join(" ", extFile.GetDataNames()));
		}

		[Fact]
		public void TagDataRoundTripsThroughTheSlots()
		{
			EXTFile extFile = ExtFile();
			AddTagData(extFile, PLC_SERIES.CS1, "First", "X:1:0");
			TagData tagData = new TagData(ref extFile, PLC_SERIES.OMR_ETIP_EN_MODEL_CJ2);
			tagData.DataName = "Second";
			extFile.AddTagData(tagData);
			TagEntry entry;
			uint errID;
			tagData.CreateTagEntry("Arr", (ushort)DATA_TYPE.DINT, 10, 2, 3, 0, 1, 2, true, "D00100", "speed", VAL_KIND.OUTPUT, CX_LINK.LINK, out entry);
			tagData.AddTagEntry(entry, out errID);
			extFile.UpdateRefCount("Second", true);
			// The first save reports UPDATED, and a second save with no changes reports NONE.
			Assert.Equal(EDIT_TYPE.UPDATED, extFile.Save());
			Assert.Equal(EDIT_TYPE.NONE, extFile.Save());
			Assert.Equal("1,Second", m_api["extfile@model1"]);

			// A fresh load brings back the tag data's number, reference count and series, and
			// every field of the array entry.
			EXTFile reloaded = ExtFile();
			TagData back;
			Assert.Equal(1, reloaded.GetTagData(1, out back));
			TagEntry tag = back.GetTagEntry(0);
			Assert.Equal("Second 1 1 OMR_ETIP_EN_MODEL_CJ2", back.DataName + " " + back.DataNumber + " " + back.RrfCount + " " + back.GetPLCSeriesFromTagDataNumber());
			Assert.Equal("Arr 6 10 2 3 0 1 2 True D00100 speed OUTPUT LINK", String.Join(" ", tag.TagName, tag.DataType, tag.ArrayCnt, tag.ArrayDim2,
				tag.ArrayDim3, tag.ArrayStart1, tag.ArrayStart2, tag.ArrayStart3, tag.StructArray, tag.Address, tag.Comment, tag.ValKind, tag.CXLink));

			reloaded.RemoveTagData("First");
			reloaded.Save();
			// After First is removed and the file saved, the model's store key reads 0, and only
			// Second is left.
			Assert.Equal("0,", m_api["extfile@model1"]);
			Assert.Equal("Second", String.Join(" ", ExtFile().GetDataNames()));
		}

		[Fact]
		public void EditingDisabledLeavesTheTagDataAsTheyAre()
		{
			// With useextfile set to 0, AddTagData still returns SUCCESS, but nothing is kept and
			// Save reports no change.
			m_api["[lan],useextfile"] = "0";
			EXTFile extFile = ExtFile();
			TagData tagData = new TagData(ref extFile, PLC_SERIES.CS1);
			tagData.DataName = "A";
			Assert.Equal(TAG_STATUS.SUCCESS, extFile.AddTagData(tagData));
			Assert.Equal(0, extFile.EXTCount);
			Assert.Equal(EDIT_TYPE.NONE, extFile.Save());
		}

		[Fact]
		public void OptFileBesideTheDriverSetsCapacityAndOptions()
		{
			// Without the opt file the limit is 1024*1024 bytes and both options are off.
			string opt = Path.Combine(Path.GetDirectoryName(typeof(EXTFile).Assembly.Location), "OMR_ETIP.opt");
			EXTFile extFile = ExtFile();
			Assert.Equal(1024u * 1024, extFile.MaxEXTFileSize);
			Assert.False(extFile.DisableCopyPasteAddTag || extFile.EnableDeleteUnusedTag);
			// Only the [PLC_SETTING] section counts, and the spaces around its key are accepted.
			// The options are read after the file appears, on an EXTFile that was loaded before
			// it, so they are not fixed at load time.
			File.WriteAllText(opt, "[OTHER]\nTagCapacitySetting=0\n[PLC_SETTING]\n TagCapacitySetting = 1\nDisableCopyPasteAddTag=1\nEnableDeleteUnusedTag=1\n");
			try
			{
				Assert.True(extFile.DisableCopyPasteAddTag && extFile.EnableDeleteUnusedTag);
				Assert.Equal(1024u * 1024, extFile.MaxEXTFileSize);
				// The capacity limit changes only once useextfile is 2; with tagcapacity 0.08 the
				// limit is 81 bytes. Abc still fits, but Def overflows and errID reports that 81.
				m_api["[lan],useextfile"] = "2";
				m_api["[lan],tagcapacity"] = "0.08";
				Assert.Equal(81u, extFile.MaxEXTFileSize);
				TagData tagData = AddTagData(extFile, PLC_SERIES.CS1, "Small", "Abc:1:0");
				TagEntry entry;
				uint errID;
				tagData.CreateTagEntry("Def", 1, 0, 0, 0, 0, 0, 0, false, "", "", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, out entry);
				Assert.Equal(TAG_STATUS.SIZE_OVERFLLOW, tagData.AddTagEntry(entry, out errID));
				Assert.Equal(81u, errID);
			}
			finally
			{
				// The opt file is deleted so that other tests see the defaults again.
				File.Delete(opt);
			}
		}

		// ---- the tag entries ----

		[Theory]
		[InlineData("", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.UNINPUT_NAME)]
		[InlineData("1abc", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.INVALID_NAME)]
		[InlineData("a.b", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.INVALID_NAME)]
		[InlineData("D100", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.INVALID_NAME)]
		[InlineData("_D100X", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.SUCCESS)]
		[InlineData("a23456789012345678901234567890123", VAL_KIND.GLOBAL, CX_LINK.LINK, TAG_STATUS.NAME_OVERFLLOW)]
		[InlineData("a234567890123456789012345678901234567890123456789", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.NAME_OVERFLLOW)]
		[InlineData("温度温度温度温度温度温度温度温度温", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, TAG_STATUS.SUCCESS)]
		[InlineData("温度温度温度温度温度温度温度温度温", VAL_KIND.PUBLIC, CX_LINK.NOT_LINK, TAG_STATUS.NAME_OVERFLLOW)]
		public void TagNamesFollowTheirKindsRules(string name, VAL_KIND kind, CX_LINK link, TAG_STATUS status)
		{
			EXTFile extFile = ExtFile();
			TagData tagData = new TagData(ref extFile, PLC_SERIES.CS1);
			TagEntry entry;
			// The lengths are 33 and 49 characters for the long Latin names and 17 for the CJK
			// name. The 17-character name passes as a global tag but overflows as a public tag;
			// D100 is refused as a name, but _D100X is accepted.
			Assert.Equal(status, tagData.CreateTagEntry(name, 1, 0, 0, 0, 0, 0, 0, false, null, null, kind, link, out entry));
		}

		[Theory]
		[InlineData(VAL_KIND.INPUT + 3, CX_LINK.NOT_LINK, 0, 1, "", TAG_STATUS.INVALID_VAL_KIND)]
		[InlineData(VAL_KIND.INPUT, CX_LINK.LINK + 1, 0, 0, "", TAG_STATUS.INVALID_CX_LINK)]
		[InlineData(VAL_KIND.INPUT, CX_LINK.LINK, 0, 2, "", TAG_STATUS.INVALID_ARRAY)]
		[InlineData(VAL_KIND.INPUT, CX_LINK.LINK, 4, 2, "Q100", TAG_STATUS.INVALID_ADDRESS)]
		public void TagEntriesAreCheckedBeforeTheyAreMade(VAL_KIND kind, CX_LINK link, ushort count, ushort dim2, string address, TAG_STATUS status)
		{
			EXTFile extFile = ExtFile();
			TagData tagData = new TagData(ref extFile, PLC_SERIES.CS1);
			TagEntry entry;
			// The cases are a kind past INPUT+2, a link past LINK, dimension 2 without a count,
			// and address Q100 on CS1. Every failure leaves entry null.
			Assert.Equal(status, tagData.CreateTagEntry("Tag", 1, count, dim2, 0, 0, 0, 0, false, address, "", kind, link, out entry));
			Assert.Null(entry);
		}

		[Fact]
		public void TagsAreKeyedAndFoundByTheirKindsCase()
		{
			TagData tagData = AddTagData(ExtFile(), PLC_SERIES.CS1, "Keys", "abc:1:0", "Xy:1:1", "S:1:1");
			TagEntry entry;
			uint errID;
			tagData.CreateTagEntry("ABC", 1, 0, 0, 0, 0, 0, 0, false, "", "", VAL_KIND.PUBLIC, CX_LINK.NOT_LINK, out entry);
			// A public ABC has the key ABC:G. It clashes with the global abc, and a lookup of ABC
			// finds abc regardless of case.
			Assert.Equal("ABC:G", entry.GetEntryKeyName());
			Assert.Equal(TAG_STATUS.ALREADY_EXISTS, tagData.AddTagEntry(entry, out errID));
			Assert.Equal("abc", tagData.GetTagEntry("ABC", false).TagName);
			Assert.Equal("Xy", tagData.GetTagEntry("Xy", false).TagName);
			// The public Xy is found only with its exact case. S.member finds S unless the second
			// argument is true.
			Assert.Null(tagData.GetTagEntry("XY", false));
			Assert.Equal("S", tagData.GetTagEntry("S.member", false).TagName);
			Assert.Null(tagData.GetTagEntry("S.member", true));
		}

		[Theory]
		[InlineData("Tag", 1, 0, "", "Tag", 1, 0, "", false)]
		[InlineData("Tag", 1, 0, "", "Tag", 2, 0, "", false)]
		[InlineData("Tag", 2, 0, "", "Tag", 1, 0, "", true)]
		[InlineData("Tag", 1, 0, "D00001", "Tag", 1, 0, "", true)]
		[InlineData("TAG", 1, 0, "", "Tag", 1, 0, "", true)]
		[InlineData("Tag", 1, 5, "", "Tag", 1, 4, "", true)]
		[InlineData("Tag", 1, 0, "", "Tag", 1, 4, "", true)]
		[InlineData("Tag", 1, 3, "", "Tag", 1, 4, "", false)]
		public void CopiedTagsConflictUnlessTheStoredOneTakesThem(string name, ushort type, ushort count, string address,
			string storedName, ushort storedType, ushort storedCount, string storedAddress, bool conflict)
		{
			EXTFile extFile = ExtFile();
			TagData tagData = new TagData(ref extFile, PLC_SERIES.CS1);
			TagEntry copied, stored;
			tagData.CreateTagEntry(name, type, count, 0, 0, 0, 0, 0, false, address, "", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, out copied);
			tagData.CreateTagEntry(storedName, storedType, storedCount, 0, 0, 0, 0, 0, false, storedAddress, "", VAL_KIND.GLOBAL, CX_LINK.NOT_LINK, out stored);
			// A copy does not conflict when the stored tag matches it exactly, when it has a
			// smaller type, or when the stored tag's count covers its count (3 within 4). A
			// different case, an address, a larger type, or a count of 5 or 0 against 4 all
			// conflict.
			Assert.Equal(conflict, TagEntry.IsNameConflict(copied, stored));
		}

		[Fact]
		public void EditingATagListEntryKeepsItsPlaceAndRefusesATakenKey()
		{
			TagEntryList list = new TagEntryList(new UpperCompare());
			list.Add("B", "b");
			list.Add("A", "a");
			list.Add("C", "c");
			// The Edit index follows the sorted key order while GetByArrayIndex follows insertion
			// order: index 0 is A, so a becomes D/d in A's place. The second edit is refused
			// because key C already exists.
			list.Edit(0, "D", "d");
			list.Edit(0, "C", "x");
			Assert.Equal("b,d,c", String.Join(",", new string[] { (string)list.GetByArrayIndex(0), (string)list.GetByArrayIndex(1), (string)list.GetByArrayIndex(2) }));
			Assert.Equal("b", list["B"]);
			Assert.Equal(3, list.Count);
		}

		[Theory]
		[InlineData("Structure.Array[1]", "Array[1]")]
		[InlineData("Struc.Arr[1].member", ".member")]
		[InlineData("A[1.2]", "A[1.2]")]
		public void MemberNameIsThePartAfterTheLastIndex(string path, string member)
		{
			// The result is the part after the last ], or the whole path when it has no ].
			Assert.Equal(member, TagStructManage.GetMemberName(path));
		}

		[Theory]
		[InlineData(true, "...", "1", "0001.00")]
		[InlineData(true, "D", " 012.3 ", "00012.03")]
		[InlineData(true, "T", "5", "0005")]
		[InlineData(true, "T", "5.1", "")]
		[InlineData(false, "E10", "7", "00007")]
		[InlineData(false, "D", "1.2", "")]
		[InlineData(false, "W", "1000", "")]
		[InlineData(false, "A", "B", "")]
		[InlineData(true, "H", "1.16", "")]
		[InlineData(false, "X", "1", "")]
		public void AddressNumbersAreCompletedForTheirArea(bool bit, string area, string number, string completed)
		{
			// Numbers are trimmed and padded per area: 0001.00 for ..., 00012.03 for D, 0005 for
			// T, 00007 for E10. A bit on T, a dot on a word, W 1000, non-decimal B, bit 16, and
			// the unknown area X all give an empty string.
			Assert.Equal(completed, TagEntry.ImputationAddress(bit, area, number));
		}
	}
}
