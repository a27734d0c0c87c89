// Stand-in for the native driver modules behind IDriverAPIs (one per driver, loaded by name):
// a property store seeded with the driver's defaults, and address text <-> device item for the
// areas of the driver's table. Each driver's table is a static method named after the driver, in
// a file of its own beside this one.
// Device item (16 bytes): [0..1] model, [2..3] area code, [4..7] address, [8] bit, [9] 1 for a
// bit address; all little-endian.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.NativeModules
{
	public partial class NativeDriver : IDriverAPIs
	{
		/// <summary>A device area: its code, the text shown for it ("..." for no prefix), the groups
		/// it serves ('b' bit, 'w' word, 's' system), its address digits and radix, bit digits, and
		/// the models that have it (none listed: every model).</summary>
		public class Area
		{
			public ushort Code;
			public string Text;
			public string Groups;
			public int Digits;
			public int Radix;
			public int BitDigits;
			public ushort[] Models;

			public string Prefix
			{
				get { return Text == "..." ? "" : Text; }
			}
		}

		private readonly Dictionary<string, string> m_defaults = new Dictionary<string, string>();
		private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
		private readonly Dictionary<string, List<string>> m_groups = new Dictionary<string, List<string>>();
		private readonly List<Area> m_areas = new List<Area>();
		private readonly Dictionary<ushort, byte[]> m_extFiles = new Dictionary<ushort, byte[]>();

		/// <summary>The module of that driver, or null when there is none.</summary>
		public static NativeDriver Open(string driverName)
		{
			MethodInfo table = typeof(NativeDriver).GetMethod(driverName, BindingFlags.Static | BindingFlags.NonPublic);
			if (table == null)
			{
				return null;
			}
			NativeDriver driver = new NativeDriver();
			table.Invoke(null, new object[] { driver });
			return driver;
		}

		/// <summary>Declares the keys of a page group with their defaults ("key=value").</summary>
		protected void Page(string group, params string[] keyValues)
		{
			List<string> keys = new List<string>();
			foreach (string keyValue in keyValues)
			{
				int eq = keyValue.IndexOf('=');
				string key = keyValue.Substring(0, eq);
				keys.Add(key);
				m_defaults[key] = keyValue.Substring(eq + 1);
				m_values[key] = m_defaults[key];
			}
			m_groups[group] = keys;
		}

		protected void AddArea(ushort code, string text, string groups, int digits, int radix, int bitDigits, params ushort[] models)
		{
			Area area = new Area();
			area.Models = models;
			area.Code = code;
			area.Text = text;
			area.Groups = groups;
			area.Digits = digits;
			area.Radix = radix;
			area.BitDigits = bitDigits;
			m_areas.Add(area);
		}

		public object this[string Key]
		{
			get
			{
				string value;
				return m_values.TryGetValue(Key, out value) ? value : null;
			}
			set
			{
				m_values[Key] = value == null ? null : value.ToString();
			}
		}

		/// <summary>A page group counts its keys; a device group counts its areas.</summary>
		public uint EnumPropertyCount(string Group, out uint Count)
		{
			List<string> keys;
			if (m_groups.TryGetValue(Group, out keys))
			{
				Count = (uint)keys.Count;
				return 0;
			}
			Count = (uint)AreasOf(Group).Count;
			return 0;
		}

		/// <summary>A page group's key, or a device group's area as "code,text".</summary>
		public uint EnumProperty(string Group, uint Index, out string Key)
		{
			Key = null;
			List<string> keys;
			if (m_groups.TryGetValue(Group, out keys))
			{
				if (Index >= keys.Count)
				{
					return 1;
				}
				Key = keys[(int)Index];
				return 0;
			}
			List<Area> areas = AreasOf(Group);
			if (Index >= areas.Count)
			{
				return 1;
			}
			Key = areas[(int)Index].Code + "," + areas[(int)Index].Text;
			return 0;
		}

		public uint GetDefaultProperty(string Key, out string Value)
		{
			return m_defaults.TryGetValue(Key, out Value) ? 0u : 1u;
		}

		/// <summary>The value of a numeric property, 0 when it is absent.</summary>
		public uint InQuiry(string Key)
		{
			uint value;
			string text = (string)this[Key];
			return text != null && uint.TryParse(text, out value) ? value : 0;
		}

		private List<Area> AreasOf(string group)
		{
			char kind = group == "guibitdevice" ? 'b' : group == "guiworddevice" ? 'w' : group == "guidsystemdevice" ? 's' : '\0';
			return m_areas.FindAll(delegate (Area a) { return a.Groups.IndexOf(kind) >= 0; });
		}

		private static bool Serves(Area area, ushort model)
		{
			return area.Models.Length == 0 || Array.IndexOf(area.Models, model) >= 0;
		}

		/// <summary>Type 1: the first bit area of the model; 0: its first system area; else its first
		/// word area.</summary>
		public uint GetDefaultAddress(ushort Model, byte Type, out byte[] DeviceItem)
		{
			List<Area> areas = AreasOf(Type == 1 ? "guibitdevice" : Type == 0 ? "guidsystemdevice" : "guiworddevice")
				.FindAll(delegate (Area a) { return Serves(a, Model); });
			DeviceItem = null;
			if (areas.Count == 0)
			{
				return 1;
			}
			DeviceItem = NewItem(16, Model, areas[0].Code, 0, 0, Type == 1);
			return 0;
		}

		private static byte[] NewItem(int size, ushort model, ushort code, uint address, byte bit, bool isBit)
		{
			byte[] item = new byte[size];
			BitConverter.GetBytes(model).CopyTo(item, 0);
			BitConverter.GetBytes(code).CopyTo(item, 2);
			BitConverter.GetBytes(address).CopyTo(item, 4);
			item[8] = bit;
			item[9] = (byte)(isBit ? 1 : 0);
			return item;
		}

		/// <summary>Area prefix (the longest of the model's that fits), address in the area's digits and radix,
		/// and for a bit "." and the bit number.</summary>
		public uint StringToDeviceItem(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit)
		{
			DeviceItem = null;
			if (DeviceAddr == null)
			{
				return 1;
			}
			string text = DeviceAddr.Trim().ToUpperInvariant();
			Area best = null;
			foreach (Area area in m_areas)
			{
				if (text.StartsWith(area.Prefix, StringComparison.Ordinal) && (best == null || area.Prefix.Length > best.Prefix.Length)
					&& (!IsBit || area.BitDigits > 0) && Serves(area, Model))
				{
					best = area;
				}
			}
			if (best == null)
			{
				return 1;
			}
			text = text.Substring(best.Prefix.Length);
			string bitText = null;
			int dot = text.IndexOf('.');
			if (IsBit)
			{
				if (dot < 0)
				{
					return 1;
				}
				bitText = text.Substring(dot + 1);
				text = text.Substring(0, dot);
			}
			uint address, bit = 0;
			if (!Number(text, best.Digits, best.Radix, out address)
				|| (IsBit && !Number(bitText, best.BitDigits, 10, out bit)))
			{
				return 1;
			}
			DeviceItem = NewItem(16, Model, best.Code, address, (byte)bit, IsBit);
			return 0;
		}

		private static bool Number(string text, int digits, int radix, out uint value)
		{
			value = 0;
			if (text.Length == 0 || text.Length > digits)
			{
				return false;
			}
			return radix == 16
				? uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value)
				: uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}

		public uint DeviceItemToString(ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit)
		{
			DeviceAddr = null;
			if (DeviceItem == null || DeviceItem.Length < 10)
			{
				return 1;
			}
			ushort code = BitConverter.ToUInt16(DeviceItem, 2);
			Area area = m_areas.Find(delegate (Area a) { return a.Code == code; });
			if (area == null || (IsBit && area.BitDigits == 0))
			{
				return 1;
			}
			uint address = BitConverter.ToUInt32(DeviceItem, 4);
			DeviceAddr = area.Prefix + address.ToString(area.Radix == 16 ? "X" + area.Digits : "D" + area.Digits);
			if (IsBit)
			{
				DeviceAddr += "." + DeviceItem[8].ToString("D" + area.BitDigits);
			}
			return 0;
		}

		public bool IsSystemDeviceItem(byte[] DeviceItem)
		{
			ushort code = BitConverter.ToUInt16(DeviceItem, 2);
			return m_areas.Exists(delegate (Area a) { return a.Code == code && a.Groups == "s"; });
		}

		/// <summary>Extension-file data slots: the bytes stored for a model number.</summary>
		public uint SetExtFileData(ushort Model, out ulong Size, byte[] Data)
		{
			m_extFiles[Model] = Data == null ? new byte[0] : (byte[])Data.Clone();
			Size = (ulong)m_extFiles[Model].Length;
			return 0;
		}

		public uint GetExtFileData(ushort Model, out ulong Size, out byte[] Data)
		{
			byte[] stored;
			m_extFiles.TryGetValue(Model, out stored);
			Data = stored == null ? new byte[0] : (byte[])stored.Clone();
			Size = (ulong)Data.Length;
			return 0;
		}
	}
}
