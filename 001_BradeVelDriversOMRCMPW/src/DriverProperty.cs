using System;
using System.Reflection;
using System.Resources;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.OMR_CMPW
{
	/// <summary>
	/// The class the editor calls. This class has the same name as its base, so the base must be
	/// fully qualified.
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		/// <summary>
		/// The bit and word groups share DeviceControl. Any other group returns null before any
		/// driver API or group is set.
		/// </summary>
		public override IDriverControl NewGUI(UInt32 DriverID, String Group)
		{
			if (Group != "guibitdevice" && Group != "guiworddevice")
				return null;
			DeviceControl gui = new DeviceControl();
			gui.DriverAPIs = DriverAPIs(DriverID);
			gui.Group = Group;
			return gui;
		}

		public override Object GetPropertyName(UInt32 DriverID)
		{
			return new ResourceManager(String.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly()).GetString("Name");
		}

		public override Object GetPropertyMakerName(UInt32 DriverID)
		{
			return new ResourceManager(String.Format("{0}.String", GetType().Namespace), Assembly.GetExecutingAssembly()).GetString("MakerName");
		}
	}
}
