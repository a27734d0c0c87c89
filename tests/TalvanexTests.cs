/*
 * Tests for TALVANEX_CN.DriverProperty and its pages: which page NewGUI builds for each group,
 * what the summaries show, and how the port, machine and device pages store values. Page writes
 * "key=value" presets into the store before building a page, so loading starts from known values.
 * Each exchange test loads with DoDataExchange(false), edits controls and saves with
 * DoDataExchange(true). It then reads the store through Stored. Out-of-range, empty or non-numeric
 * port and unit entries leave the earlier value in place, while bad device addresses are refused
 * with UInt32.MaxValue.
 */
using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.Tests
{
	public class TalvanexTests
	{
		private readonly uint m_id = Host.NewId();
		private readonly TALVANEX_CN.DriverProperty m_driver = new TALVANEX_CN.DriverProperty();

		/// <summary>
		/// Splits each preset at its first '='; "[sio],timeout=5" stores "5" under "[sio],timeout".
		/// </summary>
		private DriverControl Page(string group, params string[] presets)
		{
			IDriverAPIs api = m_driver.DriverAPIs(m_id);
			foreach (string preset in presets)
			{
				api[preset.Substring(0, preset.IndexOf('='))] = preset.Substring(preset.IndexOf('=') + 1);
			}
			return (DriverControl)m_driver.NewGUI(m_id, group);
		}

		private object Stored(string key)
		{
			return m_driver.DriverAPIs(m_id)[key];
		}

		[Fact]
		public void NewGuiGivesTheDriversPageForEachGroupAndNullForOthers()
		{
			Assert.IsType<TALVANEX_CN.PortSIOControl>(Page("guiportsio"));
			Assert.IsType<TALVANEX_CN.MachineControl>(Page("guimachinesio"));
			foreach (string group in new string[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl device = Page(group);
				Assert.IsType<TALVANEX_CN.DeviceControl>(device);
				// The one device class serves all three groups and keeps the group it was built
				// for.
				Assert.Equal(group, device.Group);
			}
			Assert.Null(m_driver.NewGUI(m_id, "guinone"));
		}

		[Fact]
		public void SummariesListTheTitlesWithTheStoredValues()
		{
			m_driver.DriverAPIs(m_id)["[node],UnitNo"] = "12";
			string node = (string)m_driver.GetPropertySummary(m_id, "[node,summary]");
			string sio = (string)m_driver.GetPropertySummary(m_id, "[sio,summary]");
			Assert.Contains(": 12", node);
			// No speed was preset, so the summary shows the default code "0096".
			Assert.Contains(": 0096", sio);
			// A section with no summary gives null.
			Assert.Null(m_driver.GetPropertySummary(m_id, "[lan,summary]"));
		}

		[Fact]
		public void PortPageSavesTheSerialCodesAndRevertsOutOfRangeValues()
		{
			DriverControl page = Page("guiportsio");
			page.DoDataExchange(false);
			((RadioButton)page.ControlGet("rdRS422_4")).Checked = true;
			((ComboBox)page.ControlGet("cbSpeed")).SelectedIndex = 6;
			((RadioButton)page.ControlGet("rdParityOdd")).Checked = true;
			page.ControlGet("udTimeout").Text = "200";
			page.ControlGet("udRetry").Text = "9";
			page.ControlGet("udTxWait").Text = "1000";
			// RS-422 4-wire is stored as siotype "4", speed index 6 as "1152" and odd parity as
			// "4".
			Assert.Equal(0u, page.DoDataExchange(true));
			Assert.Equal("4", Stored("[sio],siotype"));
			Assert.Equal("1152", Stored("[sio],speed"));
			Assert.Equal("4", Stored("[sio],parity"));
			// Timeout 200 and tx wait 1000 are out of range, so the values loaded before (3 and 0)
			// stay, while retry 9 is accepted.
			Assert.Equal("3", Stored("[sio],timeout"));
			Assert.Equal("9", Stored("[sio],retry"));
			Assert.Equal("0", Stored("[sio],txwait"));
			// With these settings the station box is hidden and panel5 is disabled.
			Assert.False(page.ControlGet("udStation").Visible);
			Assert.False(page.ControlGet("panel5").Enabled);
			((Button)page.ControlGet("bnDefault")).PerformClick();
			// Default writes the defaults straight to the store and resets the controls.
			Assert.Equal("0096", Stored("[sio],speed"));
			Assert.True(((RadioButton)page.ControlGet("rdRS232c")).Checked);
		}

		[Theory]
		[InlineData("udTimeout", "", "[sio],timeout")]
		[InlineData("udRetry", "x", "[sio],retry")]
		[InlineData("udTxWait", "", "[sio],txwait")]
		public void PortPageRevertsAnEmptyOrNonNumericEntry(string field, string text, string key)
		{
			// Presetting 5 makes the fallback visible, since a reverted entry must still read "5".
			DriverControl page = Page("guiportsio", key + "=5");
			page.DoDataExchange(false);
			page.ControlGet(field).Text = text;
			Assert.Equal(0u, page.DoDataExchange(true));
			// The bad entry is dropped rather than refused, so the exchange still returns 0.
			Assert.Equal("5", Stored(key));
		}

		[Fact]
		public void MachinePageStoresTheSeriesCodeAndUnitAndEnablesSubAddressForPc900Only()
		{
			DriverControl page = Page("guimachinesio", "[node],model=03", "[node],UnitNo=5");
			page.DoDataExchange(false);
			ComboBox series = (ComboBox)page.ControlGet("SERIES");
			// The stored model "03" selects series index 3.
			Assert.Equal(3, series.SelectedIndex);
			series.SelectedIndex = 20;
			// Of the two indexes checked, only 20 enables the sub-address box.
			Assert.True(page.ControlGet("NUD_SUBADDRESS").Enabled);
			series.SelectedIndex = 19;
			Assert.False(page.ControlGet("NUD_SUBADDRESS").Enabled);
			page.ControlGet("NUD_UNITNO").Text = "95";
			page.DoDataExchange(true);
			// The series is stored as the two-digit code "19", while the out-of-range unit 95
			// leaves "5".
			Assert.Equal("19", Stored("[node],model"));
			Assert.Equal("5", Stored("[node],UnitNo"));
			page.ControlGet("NUD_UNITNO").Text = "";
			page.DoDataExchange(true);
			// An empty unit box also keeps the stored "5".
			Assert.Equal("5", Stored("[node],UnitNo"));
			((Button)page.ControlGet("pbDefault")).PerformClick();
			Assert.Equal("00", Stored("[node],model"));
			Assert.Equal(0, series.SelectedIndex);
		}

		[Fact]
		public void DevicePageStoresTheCanonicalAddressOfAnAreaOfTheModel()
		{
			// Model 3 offers eight area types, and "2S0010" loads as area "2S" with number "0010".
			DriverControl page = Page("guiworddevice", "dev,model=3", "dev,address=2S0010");
			page.DoDataExchange(false);
			ComboBox combo = (ComboBox)page.ControlGet("ComboDeviceType");
			TextBox edit = (TextBox)page.ControlGet("EditAddress");
			Assert.Equal("2S", combo.Text);
			Assert.Equal("0010", edit.Text);
			Assert.Equal(8, combo.Items.Count);
			combo.Text = "3S";
			edit.Text = "12";
			Assert.Equal(0u, page.DoDataExchange(true));
			// The entry "12" is padded to four digits: "3S" plus "0012".
			Assert.Equal("3S0012", Stored("dev,address"));
			Assert.Equal(3, ((TALVANEX_CN.DeviceControl)page).usDevType);
			edit.Text = "12345";
			// A five-digit number is refused.
			Assert.Equal(UInt32.MaxValue, page.DoDataExchange(true));
			combo.Text = "1CH";
			edit.Text = "0001";
			// "1CH" is not an area of model 3, so it is refused and the store keeps "3S0012".
			Assert.Equal(UInt32.MaxValue, page.DoDataExchange(true));
			Assert.Equal("3S0012", Stored("dev,address"));
		}

		[Fact]
		public void DevicePageFallsBackToTheDefaultAddressOfTheGroup()
		{
			// Model 17 does not keep the "1S" address: loading replaces it with the group default
			// "1CH0000.0" and offers 20 area types.
			DriverControl page = Page("guibitdevice", "dev,model=17", "dev,address=1S0010.1");
			Assert.Equal(0u, page.DoDataExchange(false));
			Assert.Equal("1CH0000.0", Stored("dev,address"));
			Assert.Equal("1CH", page.ControlGet("ComboDeviceType").Text);
			Assert.Equal(20, ((ComboBox)page.ControlGet("ComboDeviceType")).Items.Count);
		}
	}
}
