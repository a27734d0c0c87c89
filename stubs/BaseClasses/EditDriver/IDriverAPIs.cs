// Stand-in for the editor SDK's IDriverAPIs: the property store and device-address API of a
// native driver module, with the members the drivers call through it.
using System;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial interface IDriverAPIs
	{
		object this[string Key] { get; set; }
		uint EnumPropertyCount(string Group, out uint Count);
		uint EnumProperty(string Group, uint Index, out string Key);
		uint GetDefaultProperty(string Key, out string Value);
		uint GetDefaultAddress(ushort Model, byte Type, out byte[] DeviceItem);
		uint StringToDeviceItem(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit);
		uint DeviceItemToString(ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit);
		bool IsSystemDeviceItem(byte[] DeviceItem);
		uint InQuiry(string Key);
		uint SetExtFileData(ushort Model, out ulong Size, byte[] Data);
		uint GetExtFileData(ushort Model, out ulong Size, out byte[] Data);
	}

	/// <summary>Stand-in for the SDK's IDriverControl: what NewGUI hands to the editor.</summary>
	public partial interface IDriverControl
	{
	}

	/// <summary>Stand-in for the SDK's IDriverProperty: the calls the editor makes on a driver.</summary>
	public partial interface IDriverProperty
	{
	}
}
