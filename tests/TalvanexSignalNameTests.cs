/*
 * Tests for the Details button of the TALVANEX_CN device page, which opens a SignalName picker
 * filled from a per-model .sdf file. Each test instance writes four such files through Modal.Sdf,
 * and xUnit's call to Dispose deletes them again. Run hosts the page with a preset model and
 * address and can type an entry first. It then opens the picker through Details, lets the test
 * drive it, records the page's address box and presses a host button. The tests check which rows
 * the picker lists, what Select writes back, the warning shown when no file exists, and which
 * models enable Details.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.Tests
{
	public class TalvanexSignalNameTests : IDisposable
	{
		/// <summary>
		/// Each section runs from [X-SigData] to [X-SigDataEnd], with one "address|name" row per
		/// line; "..." sections hold addresses with no area prefix.
		/// </summary>
		private readonly string[] m_sdf =
		{
			Modal.Sdf(typeof(TALVANEX_CN.DeviceControl), "FCD13A_S.sdf", "[1S-SigData]\n1S0001|Other type\n[1S-SigDataEnd]\n[3S-SigData]\n3S0100|Start\n3S0101.2|Stop bit\n[3S-SigDataEnd]\n"),
			Modal.Sdf(typeof(TALVANEX_CN.DeviceControl), "FCD13A.sdf", "[...-SigData]\n0100|Plain\n0102.3|Other\n[...-SigDataEnd]\n"),
			Modal.Sdf(typeof(TALVANEX_CN.DeviceControl), "CPT20A.sdf", "[1CH-SigData]\n1CH0005|One\n[1CH-SigDataEnd]\n[2CH-SigData]\n2CH0005|Two\n2CH0006|Three\n[2CH-SigDataEnd]\n"),
			Modal.Sdf(typeof(TALVANEX_CN.DeviceControl), "JCx13A.sdf", "[...-SigData]\n0099|Before\n0100|Current\n[...-SigDataEnd]\n"),
		};

		public void Dispose()
		{
			foreach (string file in m_sdf)
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Set inside Run after the picker closes, so a test can see what the page shows before the
		/// host button saves.
		/// </summary>
		private string m_shown;

		/// <summary>Opens the page from the host with an entry, presses Details, drives the picker,
		/// notes the page's address box, then presses the host's button.</summary>
		private string Run(string group, string model, string address, string entry, Action<Form> drive, string hostButton)
		{
			// The result of Host.Run is what the tests compare with lines such as
			// "dev,address=0102\n", and it is empty when nothing was saved.
			return Host.Run(delegate (Form host)
			{
				if (entry != null)
				{
					Host.Find<TextBox>(host, "EditAddress").Text = entry;
				}
				// The predicate picks out the SignalName form among the modal windows, and drive
				// then runs on that form.
				Modal.Details(host, delegate (Form f) { return f is TALVANEX_CN.SignalName; }, drive);
				m_shown = Host.Find<TextBox>(host, "EditAddress").Text;
				Host.Click(host, hostButton);
			}, "TALVANEX_CN", group, "dev,model=" + model, "dev,address=" + address);
		}

		/// <summary>
		/// Joins the first tab-separated field of each item with '|'; an item "0102.3\tOther" adds
		/// "0102.3", and an empty list gives null.
		/// </summary>
		private static string Lines(ListBox list)
		{
			string lines = null;
			foreach (object item in list.Items)
			{
				lines += (lines == null ? "" : "|") + item.ToString().Split('\t')[0];
			}
			return lines;
		}

		[Theory]
		[InlineData("guibitdevice", "1", "3S0100.0", "3S0100|3S0101.2", "dev,address=3S0101.2\n")]
		[InlineData("guiworddevice", "1", "0100", "0100|0102.3", "dev,address=0102\n")]
		[InlineData("guiworddevice", "17", "2CH0005", "2CH0005|2CH0006", "dev,address=2CH0006\n")]
		public void DetailsOpensTheModelsFileOnTheEnteredTypeAndSelectFillsTheAddress(string group, string model, string address, string lines, string output)
		{
			string listed = null;
			string printed = Run(group, model, address, null, delegate (Form dlg)
			{
				ListBox list = Host.Find<ListBox>(dlg, "lbSignalName");
				listed = Lines(list);
				// Row 1 is chosen; on the word page its address "0102.3" comes back as "0102",
				// with the bit dropped (second case).
				list.SelectedIndex = 1;
				Host.Find<Button>(dlg, "btSelect").PerformClick();
			}, "OK");
			Assert.Equal(lines, listed);
			Assert.Equal(output, printed);
		}

		[Fact]
		public void DetailsWithoutTheFileWarnsAndOpensNothing()
		{
			string seen = null;
			bool opened = false;
			Host.Run(delegate (Form host)
			{
				Modal.Message(delegate (string m) { seen = m; });
				// If the picker ever opens, the flag is set and the form is closed so the test
				// cannot hang.
				Modal.When(delegate (Form f) { return f is TALVANEX_CN.SignalName; }, delegate (Form f) { opened = true; f.Close(); });
				Host.Find<Button>(host, "bnDetails").PerformClick();
				Host.Click(host, "Cancel");
			}, "TALVANEX_CN", "guiworddevice", "dev,model=9", "dev,address=0100");
			Assert.Equal("Warning|The signal definition file was not found.", seen);
			Assert.False(opened);
		}

		[Theory]
		[InlineData(0, false)]
		[InlineData(1, true)]
		[InlineData(20, true)]
		[InlineData(21, false)]
		public void DetailsIsEnabledOnlyForTheModelsWithAnSdfFile(int model, bool enabled)
		{
			// The cases sit on both edges: 0 and 21 are disabled, 1 and 20 are enabled.
			TALVANEX_CN.DriverProperty driver = new TALVANEX_CN.DriverProperty();
			uint id = Host.NewId();
			driver.DriverAPIs(id)["dev,model"] = model.ToString();
			DriverControl page = (DriverControl)driver.NewGUI(id, "guiworddevice");
			// Enabled is read straight after NewGUI, with no DoDataExchange.
			Assert.Equal(enabled, page.ControlGet("bnDetails").Enabled);
		}

		[Fact]
		public void AnInvalidEntryFallsBackToTheStoredAddressBeforeThePickerOpens()
		{
			string listed = null;
			int selected = -1;
			string printed = Run("guiworddevice", "1", "3S0101", "99999", delegate (Form dlg)
			{
				ListBox list = Host.Find<ListBox>(dlg, "lbSignalName");
				listed = Lines(list);
				selected = list.SelectedIndex;
				Host.Find<Button>(dlg, "btCancle").PerformClick();
			}, "OK");
			// The invalid entry "99999" was replaced by the number of the stored address before
			// the picker opened. The picker then listed the 3S section and preselected its stored
			// row.
			Assert.Equal("0101", m_shown);
			Assert.Equal("3S0100|3S0101.2", listed);
			Assert.Equal(1, selected);
			// Cancelling the picker and then pressing OK saves nothing.
			Assert.Equal("", printed);
		}
	}
}
