/*
 * xUnit tests for the SIES7SIO driver's property pages, which move values between page controls
 * and the per-id store read back through DriverAPIs. Each page test first loads with
 * DoDataExchange(false) and then edits controls. It then saves with DoDataExchange(true) and
 * checks the stored strings and the summary text. The device checks show that the return value
 * separates an accepted exchange (0) from a refused one (UInt32.MaxValue).
 */
using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.Tests
{
	public class Sies7Tests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test works on its own id and its own
		/// driver object.
		/// </summary>
		private readonly uint m_id = Host.NewId();
		private readonly SIES7SIO.DriverProperty m_driver = new SIES7SIO.DriverProperty();

		/// <summary>
		/// Reads through the same DriverAPIs indexer the pages write into, so it shows exactly what
		/// a save left behind.
		/// </summary>
		private object Stored(string key)
		{
			return m_driver.DriverAPIs(m_id)[key];
		}

		[Fact]
		public void NewGuiUsesTheSdkPortAndDevicePagesAndItsOwnMachinePage()
		{
			Assert.IsType<PortSIOControl>(m_driver.NewGUI(m_id, "guiportsio"));
			Assert.IsType<SIES7SIO.MachineSIOControl>(m_driver.NewGUI(m_id, "guimachinesio"));
			Assert.IsType<DeviceControl>(m_driver.NewGUI(m_id, "guibitdevice"));
			Assert.IsType<DeviceControl>(m_driver.NewGUI(m_id, "guiworddevice"));
			Assert.IsType<DeviceControl>(m_driver.NewGUI(m_id, "guidsystemdevice"));
			// An unknown group name gives null instead of a page.
			Assert.Null(m_driver.NewGUI(m_id, "guinone"));
		}

		[Fact]
		public void MachinePageStoresBccAndMnemonicsAndRestoresDefaults()
		{
			DriverControl page = (DriverControl)m_driver.NewGUI(m_id, "guimachinesio");
			page.DoDataExchange(false);
			CheckBox bcc = (CheckBox)page.ControlGet("chBCCEnable");
			// Nothing was preset, so the checked BCC box is the page's default state after
			// loading.
			Assert.True(bcc.Checked);
			bcc.Checked = false;
			((RadioButton)page.ControlGet("rdGermanMnemonics")).Checked = true;
			page.DoDataExchange(true);
			// The unchecked box is stored as "0", and German mnemonics are stored as model "1".
			Assert.Equal("0", Stored("[node],EnableBCC"));
			Assert.Equal("1", Stored("[node],model"));
			Assert.Contains(": 1", (string)m_driver.GetPropertySummary(m_id, "[node,summary]"));
			((Button)page.ControlGet("bnDefault")).PerformClick();
			// The Default button writes the defaults straight to the store, with no further
			// DoDataExchange(true).
			Assert.Equal("1", Stored("[node],EnableBCC"));
			Assert.True(((RadioButton)page.ControlGet("rdEnglishMnemonics")).Checked);
		}

		[Fact]
		public void PortPageExchangesEveryKeyOfTheSerialLine()
		{
			DriverControl page = (DriverControl)m_driver.NewGUI(m_id, "guiportsio");
			page.DoDataExchange(false);
			Assert.True(((RadioButton)page.ControlGet("rdLength8")).Checked);
			((RadioButton)page.ControlGet("rdStop2")).Checked = true;
			page.ControlGet("udTimeout").Text = "10";
			page.DoDataExchange(true);
			Assert.Equal("2", Stored("[sio],stop"));
			Assert.Equal("10", Stored("[sio],timeout"));
			// Speed was never touched, yet saving still writes its four-digit code "0192".
			Assert.Equal("0192", Stored("[sio],speed"));
			Assert.Contains("Stop bits: 2", (string)m_driver.GetPropertySummary(m_id, "[sio,summary]"));
		}

		[Fact]
		public void DevicePagesOfferTheGroupsAreasAndRefuseOthers()
		{
			// The address is stored before the page is built, so loading has to parse "DW00100"
			// into its area and number.
			m_driver.DriverAPIs(m_id)["dev,address"] = "DW00100";
			DriverControl word = (DriverControl)m_driver.NewGUI(m_id, "guiworddevice");
			Assert.Equal(0u, word.DoDataExchange(false));
			Assert.Equal("DW", word.ControlGet("ComboDeviceType").Text);
			// The separator button is hidden on the word page.
			Assert.False(word.ControlGet("BtnSep").Visible);
			DriverControl system = (DriverControl)m_driver.NewGUI(m_id, "guidsystemdevice");
			Assert.Equal(0u, system.DoDataExchange(false));
			// Loading the system page does not keep the word address; it rewrites the store to
			// "SW000".
			Assert.Equal("SW000", m_driver.DriverAPIs(m_id)["dev,address"]);
			system.ControlGet("ComboDeviceType").Text = "DW";
			// Saving area "DW" from the system page is refused with UInt32.MaxValue.
			Assert.Equal(UInt32.MaxValue, system.DoDataExchange(true));
		}
	}
}
