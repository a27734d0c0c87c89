using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// The class the editor calls: the OMR_ETIP driver's pages, APIs, name and maker.
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		/// <summary>The driver's property object (the one made last).</summary>
		public static DriverProperty DrvProperty { get; private set; }
		/// <summary>DriverID of the driver's last page, or of its APIs made last.</summary>
		public static uint nOMRDriverID;
		/// <summary>Extension file loaded once and shared by the pages and the tag copy.</summary>
		public EXTFile m_extFile;
		/// <summary>DriverID of the driver's last APIs, for a merge without a page.</summary>
		public uint m_DrvIDforMerge;

		private Hashtable m_htAPIs = new Hashtable();

		public DriverProperty()
		{
			DrvProperty = this;
		}

		/// <summary>
		/// Whether the extension file's tag data may be edited: the connection uses the extension
		/// file ("[lan],useextfile" other than "0").
		/// </summary>
		public static bool IsEditableExtFile(IDriverAPIs api)
		{
			return api != null && (string)api["[lan],useextfile"] != "0";
		}

		/// <summary>The driver's own APIs on its native module, made on the first call per DriverID;
		/// null when the module cannot be had.</summary>
		public override IDriverAPIs DriverAPIs(UInt32 DriverID)
		{
			DriverAPIs api = (DriverAPIs)m_htAPIs[DriverID];
			if (api == null)
			{
				ModuleBuilder mod = BradeVel.NativeModules.NativeDriver.OpenModule("OMR_ETIP");
				api = new DriverAPIs();
				if (mod == null || api.CreateDriver(mod) != 0)
				{
					return null;
				}
				m_htAPIs[DriverID] = api;
				nOMRDriverID = m_DrvIDforMerge = DriverID;
			}
			return api;
		}

		/// <summary>The bit, word and system device groups take an address or a tag.</summary>
		public override IDriverControl NewGUI(UInt32 DriverID, String Group)
		{
			if (Group != "guibitdevice" && Group != "guiworddevice" && Group != "guidsystemdevice")
			{
				return null;
			}
			nOMRDriverID = DriverID;
			IDriverAPIs api = DriverAPIs(DriverID);
			// The system group of a series other than NJ takes a plain D address; NJ takes tags only.
			DriverControl gui = Group == "guidsystemdevice" && api != null && (Convert.ToUInt16(api["dev,model"]) & 0xFF) != (UInt16)PLC_SERIES.OMR_ETIP_EN_MODEL_NJ
				? (DriverControl)new DeviceControl() : new TagDeviceControl();
			// The group's setter reads the APIs, so they come first.
			gui.DriverAPIs = api;
			gui.Group = Group;
			return gui;
		}

		/// <summary>The driver's tag data (names may hold Unicode); the tag screens make their tag files of it.</summary>
		public override BaseClasses.EditDriver.TagData.DriverTagData NewDriverTagDataHelper()
		{
			return new TagDataEnhanced.OMR_ETIP_DriverTagData(nOMRDriverID, true, this);
		}

		public override Object GetPropertyName(UInt32 DriverID)
		{
			return GetString("Name");
		}

		public override Object GetPropertyMakerName(UInt32 DriverID)
		{
			return GetString("MakerName");
		}

		private string GetString(string strKey)
		{
			ResourceManager resMgr = new ResourceManager(String.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly());
			return resMgr.GetString(strKey);
		}
	}
}
