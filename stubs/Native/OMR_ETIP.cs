// Stand-in for the OMR_ETIP native driver module that 002's DriverAPIs calls by name through
// ModuleBuilder.GetMethod(name).Invoke(null, args): a module whose global functions (each
// returning UInt32, pointers as IntPtr) forward to OmrEtip below. Per driver handle it keeps a
// property store with defaults and the 16 extension-file slots (a NativeDriver), converts
// address text <-> device item for the areas of 002's DeviceControl/TagDeviceControl and, under
// a real model, the tag names of the model's tag data in the slots (under the NJ series those only).
// Device item (deviceitemsize = 128 bytes): [0..1] model, [2..3] area code, [4..7] word, [8] bit,
// [9] 1 for a bit address; a tag has area code 0xFFFF, [10] its length and from [12] its UTF-16
// text. All little-endian.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Text;

namespace BradeVel.NativeModules
{
	public partial class NativeDriver
	{
		private static void OMR_ETIP(NativeDriver driver)
		{
			driver.Page("dev", "dev,model=0", "dev,address=");
			driver.Page("driver", "deviceitemsize=128");
			driver.Page("[lan]", "[lan],useextfile=1", "[lan],tagcapacity=64", "[lan],startarrayindexzero=0");
			string[] slots = new string[16];
			for (int i = 0; i < 16; i++)
			{
				slots[i] = "extfile@model" + i + "=0,";
			}
			driver.Page("extfile", slots);
		}

		private static ModuleBuilder s_omrEtipModule;

		/// <summary>The native module of the driver, for DriverAPIs.CreateDriver; null when there
		/// is none.</summary>
		public static ModuleBuilder OpenModule(string driverName)
		{
			if (driverName != "OMR_ETIP")
			{
				return null;
			}
			lock (typeof(OmrEtip))
			{
				if (s_omrEtipModule == null)
				{
					AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("OMR_ETIP"), AssemblyBuilderAccess.Run);
					ModuleBuilder module = assembly.DefineDynamicModule("OMR_ETIP");
					foreach (MethodInfo target in typeof(OmrEtip).GetMethods(BindingFlags.Public | BindingFlags.Static))
					{
						ParameterInfo[] parameters = target.GetParameters();
						Type[] types = Array.ConvertAll(parameters, delegate (ParameterInfo p) { return p.ParameterType; });
						MethodBuilder method = module.DefineGlobalMethod(target.Name, MethodAttributes.Public | MethodAttributes.Static, typeof(uint), types);
						ILGenerator il = method.GetILGenerator();
						for (short i = 0; i < types.Length; i++)
						{
							il.Emit(OpCodes.Ldarg, i);
						}
						il.Emit(OpCodes.Call, target);
						il.Emit(OpCodes.Ret);
					}
					module.CreateGlobalFunctions();
					s_omrEtipModule = module;
				}
				return s_omrEtipModule;
			}
		}

		/// <summary>The module's functions. h is the handle CreateDriver handed out.</summary>
		public static class OmrEtip
		{
			private const ushort TagCode = 0xFFFF;
			private static readonly Dictionary<uint, NativeDriver> s_drivers = new Dictionary<uint, NativeDriver>();
			private static uint s_lastHandle;

			/// <summary>An area: its text, code in the bit and in the word group (0xFFFF: none),
			/// word digits, largest word, and whether the bit group adds a bit number.</summary>
			private class OmrArea
			{
				public string Text;
				public ushort BitCode, WordCode;
				public int Digits, MaxWord;
				public bool HasBit;

				public OmrArea(string text, ushort bitCode, ushort wordCode, int digits, int maxWord, bool hasBit)
				{
					Text = text;
					BitCode = bitCode;
					WordCode = wordCode;
					Digits = digits;
					MaxWord = maxWord;
					HasBit = hasBit;
				}

				public string Prefix
				{
					get { return Text == "..." ? "" : Text; }
				}
			}

			private static readonly List<OmrArea> s_areas = NewAreas();

			private static List<OmrArea> NewAreas()
			{
				List<OmrArea> areas = new List<OmrArea>();
				areas.Add(new OmrArea("...", 0x80, 0x80, 4, 6143, true));
				areas.Add(new OmrArea("W", 0x82, 0x82, 3, 511, true));
				areas.Add(new OmrArea("H", 0x84, 0x84, 3, 511, true));
				areas.Add(new OmrArea("A", 0x85, 0x85, 3, 959, true));
				areas.Add(new OmrArea("T", 0xE0, 0x60, 4, 4095, false));
				areas.Add(new OmrArea("C", 0xE2, 0x61, 4, 4095, false));
				areas.Add(new OmrArea("TKB", 0xE9, 0xFFFF, 2, 31, false));
				areas.Add(new OmrArea("D", 0x00, 0x00, 5, 32767, true));
				areas.Add(new OmrArea("EM", 0x01, 0x01, 5, 32767, true));
				areas.Add(new OmrArea("TK", 0x02, 0x02, 2, 31, false));
				areas.Add(new OmrArea("IR", 0x03, 0x03, 2, 15, false));
				areas.Add(new OmrArea("DR", 0x04, 0x04, 2, 15, false));
				for (int bank = 0; bank <= 0x18; bank++)
				{
					ushort code = (ushort)(bank < 16 ? 0x10 + bank : 0x20 + bank - 16);
					areas.Add(new OmrArea("E" + (bank < 16 ? bank.ToString("X") : (bank - 6).ToString()), code, code, 5, 32767, true));
				}
				return areas;
			}

			private static NativeDriver Driver(uint h)
			{
				lock (s_drivers)
				{
					return s_drivers[h];
				}
			}

			public static uint CreateDriver(IntPtr pHandle)
			{
				lock (s_drivers)
				{
					NativeDriver driver = new NativeDriver();
					OMR_ETIP(driver);
					s_drivers[++s_lastHandle] = driver;
					Marshal.WriteInt32(pHandle, (int)s_lastHandle);
				}
				return 0;
			}

			public static uint ReleaseDriver(uint h)
			{
				lock (s_drivers)
				{
					return s_drivers.Remove(h) ? 0u : 1u;
				}
			}

			public static uint GetProperty(uint h, string key, StringBuilder value, uint size)
			{
				string text = (string)Driver(h)[key];
				return Put(value, text, (int)size - 1);
			}

			public static uint SetProperty(uint h, string key, string value)
			{
				Driver(h)[key] = value;
				return 0;
			}

			/// <summary>Count of the group's keys and the length of its longest key.</summary>
			public static uint EnumPropertyCount(uint h, string group, IntPtr pCount, IntPtr pMaxKeyLength)
			{
				uint count;
				NativeDriver driver = Driver(h);
				driver.EnumPropertyCount(group, out count);
				int max = 0;
				for (uint i = 0; i < count; i++)
				{
					string key;
					driver.EnumProperty(group, i, out key);
					max = Math.Max(max, key.Length + 1);
				}
				Marshal.WriteInt32(pCount, (int)count);
				Marshal.WriteInt32(pMaxKeyLength, max);
				return 0;
			}

			public static uint EnumProperty(uint h, string group, uint index, StringBuilder key, ushort size)
			{
				string text;
				return Driver(h).EnumProperty(group, index, out text) == 0 ? Put(key, text, size - 1) : 1;
			}

			public static uint GetDefaultProperty(uint h, string key, StringBuilder value, ushort size)
			{
				string text;
				return Driver(h).GetDefaultProperty(key, out text) == 0 ? Put(value, text, size - 1) : 1;
			}

			/// <summary>Room for the longer of the default and the value, with its terminator.</summary>
			public static uint GetPropertySize(uint h, string key, IntPtr pSize)
			{
				NativeDriver driver = Driver(h);
				string text;
				if (driver.GetDefaultProperty(key, out text) != 0)
				{
					Marshal.WriteInt16(pSize, 0);
					return 1;
				}
				string value = (string)driver[key];
				Marshal.WriteInt16(pSize, (short)(Math.Max(text.Length, value == null ? 0 : value.Length) + 1));
				return 0;
			}

			public static uint InQuiry(uint h, string key)
			{
				return Driver(h).InQuiry(key);
			}

			/// <summary>One connect type, "OMRD", with one connection.</summary>
			public static uint EnumConnectTypeCount(uint h, IntPtr pCount, IntPtr pStringSize)
			{
				Marshal.WriteInt32(pCount, 1);
				Marshal.WriteInt16(pStringSize, 5);
				return 0;
			}

			public static uint EnumConnectType(uint h, uint index, StringBuilder key, ushort size, IntPtr pConnectMax)
			{
				if (index != 0)
				{
					return 1;
				}
				Marshal.WriteInt32(pConnectMax, 1);
				return Put(key, "OMRD", size - 1);
			}

			private static uint Put(StringBuilder buffer, string text, int max)
			{
				buffer.Length = 0;
				if (text == null || text.Length > max)
				{
					return 1;
				}
				buffer.Append(text);
				return 0;
			}

			// ---- device items ----

			private static byte[] NewItem(ushort model, ushort code, int word, int bit, bool isBit)
			{
				return NativeDriver.NewItem(128, model, code, (uint)word, (byte)bit, isBit);
			}

			private static byte[] ReadItem(IntPtr pItem)
			{
				byte[] item = new byte[128];
				Marshal.Copy(pItem, item, 0, item.Length);
				return item;
			}

			private static uint WriteItem(IntPtr pItem, int size, byte[] item)
			{
				if (item == null || size < 12)
				{
					return 1;
				}
				Marshal.Copy(item, 0, pItem, Math.Min(size, item.Length));
				return 0;
			}

			private static OmrArea AreaOf(byte[] item)
			{
				ushort code = BitConverter.ToUInt16(item, 2);
				return code == TagCode ? null : s_areas.Find(delegate (OmrArea a) { return a.BitCode == code || a.WordCode == code; });
			}

			/// <summary>A device address (area text, "..." or none for CIO, then the word; in the
			/// bit group ".bit" for the bit areas, ".00" when none is given); under a real model
			/// also a tag name of the model's tag data, with any ".member" or "[index]" after it.
			/// A bank's word (E0 to E18) has all its 5 digits. A model of the NJ series (low byte 2)
			/// takes tag names only.</summary>
			private static byte[] Parse(NativeDriver driver, ushort model, string text, bool isBit)
			{
				if (text == null)
				{
					return null;
				}
				string address = text.Trim().ToUpperInvariant();
				if (address.StartsWith("..."))
				{
					address = address.Substring(3);
				}
				OmrArea best = null;
				string rest = null;
				foreach (OmrArea area in s_areas)
				{
					if (address.StartsWith(area.Prefix, StringComparison.Ordinal) && (best == null || area.Prefix.Length > best.Prefix.Length)
						&& address.Length > area.Prefix.Length && Char.IsDigit(address[area.Prefix.Length])
						&& (area.Text[0] != 'E' || area.Text == "EM" || address.Split('.')[0].Length == area.Text.Length + 5))
					{
						best = area;
						rest = address.Substring(area.Prefix.Length);
					}
				}
				if (best != null && (isBit ? best.BitCode : best.WordCode) != 0xFFFF && (model & 0xFF) != 2)
				{
					string[] parts = rest.Split('.');
					int word, bit = 0;
					bool hasBit = isBit && best.HasBit;
					if (parts.Length <= (hasBit ? 2 : 1) && parts[0].Length <= best.Digits && Number(parts[0], out word) && word <= best.MaxWord
						&& (parts.Length == 1 || (parts[1].Length <= 2 && Number(parts[1], out bit) && bit <= 15)))
					{
						return NewItem(model, isBit ? best.BitCode : best.WordCode, word, bit, hasBit);
					}
				}
				string tag = model == 0 ? null : FindTag(driver, model, text.Trim());
				if (tag == null || tag.Length > 58)
				{
					return null;
				}
				byte[] item = NewItem(model, TagCode, 0, 0, false);
				item[10] = (byte)tag.Length;
				Encoding.Unicode.GetBytes(tag).CopyTo(item, 12);
				return item;
			}

			private static bool Number(string text, out int value)
			{
				return Int32.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
			}

			/// <summary>The tag as stored (a public tag's case must match, another kind's need not),
			/// when the slot whose tag data number is the model's high byte has it.</summary>
			private static string FindTag(NativeDriver driver, ushort model, string text)
			{
				int end = text.IndexOfAny(new char[] { '.', '[' });
				string baseName = end > 0 ? text.Substring(0, end) : text;
				foreach (byte[] data in driver.m_extFiles.Values)
				{
					if (data.Length < 12 || (data[0] << 8 | data[1]) != model >> 8)
					{
						continue;
					}
					int idx = 8 + (data[6] << 8 | data[7]);
					uint count = (uint)(data[idx] << 24 | data[idx + 1] << 16 | data[idx + 2] << 8 | data[idx + 3]);
					for (idx += 4; count > 0 && idx + 24 <= data.Length; count--)
					{
						int nameLength = data[idx] << 8 | data[idx + 1];
						string name = Encoding.Unicode.GetString(data, idx + 24, nameLength);
						StringComparison compare = (data[idx + 20] << 8 | data[idx + 21]) == 1 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
						if (String.Equals(name, text, compare))
						{
							return name;
						}
						if (String.Equals(name, baseName, compare))
						{
							return name + text.Substring(baseName.Length);
						}
						idx += 24 + nameLength + (data[idx + 2] << 8 | data[idx + 3]) + (data[idx + 4] << 8 | data[idx + 5]) + 1;
					}
				}
				return null;
			}

			private static string Format(byte[] item, bool isBit)
			{
				if (BitConverter.ToUInt16(item, 2) == TagCode)
				{
					return Encoding.Unicode.GetString(item, 12, item[10] * 2);
				}
				OmrArea area = AreaOf(item);
				if (area == null)
				{
					return null;
				}
				string text = area.Prefix + BitConverter.ToInt32(item, 4).ToString("D" + area.Digits);
				return isBit && area.HasBit ? text + "." + item[8].ToString("00") : text;
			}

			public static uint StringToDeviceItem(uint h, ushort model, string address, IntPtr pItem, ushort size, bool isBit)
			{
				return WriteItem(pItem, size, Parse(Driver(h), model, address, isBit));
			}

			public static uint DeviceItemToString(uint h, ushort model, IntPtr pItem, StringBuilder address, ushort size, bool isBit)
			{
				string text = Format(ReadItem(pItem), isBit);
				return text == null ? 1 : Put(address, text, size / 2);
			}

			/// <summary>Type 1 (bit): CIO 0000.00; 0 (system) and 2 (word): D00000; none under
			/// the NJ series, which has no area addresses.</summary>
			public static uint GetDefaultAddress(uint h, ushort model, byte type, IntPtr pItem, ushort size)
			{
				return (model & 0xFF) == 2 ? 1 : WriteItem(pItem, size, type == 1 ? NewItem(model, 0x80, 0, 0, true) : NewItem(model, 0x00, 0, 0, false));
			}

			/// <summary>0 (true) for an address in the D area, the system area.</summary>
			public static uint IsSystemDeviceItem_UINT32(uint h, ushort model, IntPtr pItem)
			{
				byte[] item = ReadItem(pItem);
				return BitConverter.ToUInt16(item, 2) == 0x00 ? 0u : 1u;
			}

			public static uint IsSameDeviceType_UINT32(uint h, ushort model, IntPtr pItem1, IntPtr pItem2)
			{
				return BitConverter.ToUInt16(ReadItem(pItem1), 2) == BitConverter.ToUInt16(ReadItem(pItem2), 2) ? 0u : 1u;
			}

			// ---- positions: a bit address counts bits (word * 16 + bit), any other words ----

			private static long Position(byte[] item)
			{
				long word = BitConverter.ToInt32(item, 4);
				return item[9] == 1 ? word * 16 + item[8] : word;
			}

			/// <summary>The item moved to the position, or null when the area has no such address.</summary>
			private static byte[] Move(byte[] item, long position)
			{
				OmrArea area = AreaOf(item);
				bool isBit = item[9] == 1;
				if (area == null || position < 0 || position > Last(area, isBit))
				{
					return null;
				}
				byte[] moved = (byte[])item.Clone();
				BitConverter.GetBytes((int)(isBit ? position / 16 : position)).CopyTo(moved, 4);
				moved[8] = (byte)(isBit ? position % 16 : 0);
				return moved;
			}

			private static long Last(OmrArea area, bool isBit)
			{
				return isBit ? area.MaxWord * 16L + 15 : area.MaxWord;
			}

			public static uint GetDeviceItemFromOffset(uint h, ushort model, IntPtr pSrc, int offset, IntPtr pDst, ushort size, byte accessSize)
			{
				byte[] item = ReadItem(pSrc);
				return WriteItem(pDst, size, Move(item, Position(item) + offset));
			}

			public static uint GetFirstAddress(uint h, ushort model, IntPtr pSrc, IntPtr pDst, byte accessSize)
			{
				return WriteItem(pDst, 128, Move(ReadItem(pSrc), 0));
			}

			public static uint GetLastAddress(uint h, ushort model, IntPtr pSrc, IntPtr pDst, byte accessSize)
			{
				byte[] item = ReadItem(pSrc);
				OmrArea area = AreaOf(item);
				return WriteItem(pDst, 128, area == null ? null : Move(item, Last(area, item[9] == 1)));
			}

			public static uint CompareDeviceItem(uint h, ushort model, IntPtr pItem1, IntPtr pItem2, IntPtr pOffset, byte accessSize)
			{
				byte[] item1 = ReadItem(pItem1), item2 = ReadItem(pItem2);
				if (AreaOf(item1) == null || BitConverter.ToUInt16(item1, 2) != BitConverter.ToUInt16(item2, 2))
				{
					return 1;
				}
				Marshal.WriteInt64(pOffset, Position(item2) - Position(item1));
				return 0;
			}

			public static uint GetDeviceItemArray(uint h, ushort model, IntPtr pItem, uint count, IntPtr pItems, uint size, ushort interval, byte accessSize)
			{
				byte[] item = ReadItem(pItem);
				int itemSize = (int)(size / Math.Max(count, 1));
				for (uint i = 0; i < count; i++)
				{
					if (WriteItem(pItems + (int)(i * itemSize), itemSize, Move(item, Position(item) + (long)i * interval)) != 0)
					{
						return 1;
					}
				}
				return 0;
			}

			// ---- device map: a row per word, a column per bit ----

			public static uint GetDeviceMapHeaderSize(uint h, ushort model, IntPtr pItem, IntPtr pAddressSize, IntPtr pColumnSize, byte accessSize, byte group)
			{
				if (AreaOf(ReadItem(pItem)) == null)
				{
					return 1;
				}
				Marshal.WriteInt16(pAddressSize, 8);
				Marshal.WriteInt16(pColumnSize, 48);
				return 0;
			}

			public static uint GetDeviceMapHeader(uint h, ushort model, IntPtr pItem, StringBuilder address, ushort addressSize,
				StringBuilder columns, ushort columnSize, IntPtr pRow, byte accessSize, byte group)
			{
				OmrArea area = AreaOf(ReadItem(pItem));
				if (area == null)
				{
					return 1;
				}
				string[] bits = new string[16];
				for (int i = 0; i < 16; i++)
				{
					bits[i] = i.ToString("00");
				}
				Marshal.WriteInt32(pRow, area.MaxWord + 1);
				return Put(address, area.Text, addressSize - 1) | Put(columns, String.Join(",", bits), columnSize - 1);
			}

			/// <summary>For each of the count rows from start: the bits the word has (all 16) and
			/// the row's address.</summary>
			public static uint GetDeviceBitMap(uint h, ushort model, IntPtr pItem, uint start, uint count, IntPtr pBits,
				StringBuilder rows, ushort size, byte accessSize, byte group)
			{
				byte[] item = ReadItem(pItem);
				item[9] = 0;
				string[] names = new string[count];
				for (uint i = 0; i < count; i++)
				{
					byte[] row = Move(item, start + i);
					if (row == null)
					{
						return 1;
					}
					names[i] = Format(row, false);
					Marshal.WriteInt64(pBits + (int)(i * 8), 0xFFFF);
				}
				return Put(rows, String.Join(",", names), size - 1);
			}

			public static uint DeviceMapToDeviceItem(uint h, ushort model, IntPtr pBase, uint column, uint row, IntPtr pItem, ushort size,
				byte accessSize, byte group)
			{
				byte[] item = ReadItem(pBase);
				return column > 15 ? 1 : WriteItem(pItem, size, Move(item, item[9] == 1 ? row * 16L + column : row));
			}

			public static uint DeviceItemToDeviceMap(uint h, ushort model, IntPtr pItem, IntPtr pColumn, IntPtr pRow, byte accessSize, byte group)
			{
				byte[] item = ReadItem(pItem);
				if (AreaOf(item) == null)
				{
					return 1;
				}
				Marshal.WriteInt32(pColumn, item[8]);
				Marshal.WriteInt32(pRow, BitConverter.ToInt32(item, 4));
				return 0;
			}

			// ---- extension-file slots ----

			/// <summary>Stores *pSize bytes as the slot; size 0 empties it.</summary>
			public static uint SetExtFileData(uint h, ushort slot, IntPtr pSize, IntPtr pData)
			{
				if (slot >= 16)
				{
					return 1;
				}
				byte[] data = new byte[Marshal.ReadInt64(pSize)];
				if (data.Length > 0)
				{
					Marshal.Copy(pData, data, 0, data.Length);
				}
				ulong size;
				return Driver(h).SetExtFileData(slot, out size, data);
			}

			public static uint GetExtFileData(uint h, ushort slot, IntPtr pSize, IntPtr pData)
			{
				byte[] data;
				ulong size = 0;
				if (slot < 16)
				{
					Driver(h).GetExtFileData(slot, out size, out data);
					Marshal.Copy(data, 0, pData, data.Length);
				}
				Marshal.WriteInt64(pSize, (long)size);
				return slot < 16 ? 0u : 1u;
			}

			public static uint BrowsExtFileData(uint h, ushort slot, IntPtr pSize, IntPtr pData)
			{
				return GetExtFileData(h, slot, pSize, pData);
			}

			/// <summary>comm 0 archives the 16 slots (each as a 4-byte length and its bytes) into
			/// pData, or only tells the size when pData is null; comm 1 restores them from pData.</summary>
			public static uint ArchiveExtFile(uint h, ushort comm, IntPtr pSize, IntPtr pData)
			{
				NativeDriver driver = Driver(h);
				ulong size;
				byte[] data;
				int offset = 0;
				for (ushort slot = 0; slot < 16; slot++)
				{
					if (comm == 0)
					{
						driver.GetExtFileData(slot, out size, out data);
						if (pData != IntPtr.Zero)
						{
							Marshal.WriteInt32(pData + offset, data.Length);
							Marshal.Copy(data, 0, pData + offset + 4, data.Length);
						}
					}
					else if (comm == 1)
					{
						data = new byte[Marshal.ReadInt32(pData + offset)];
						Marshal.Copy(pData + offset + 4, data, 0, data.Length);
						driver.SetExtFileData(slot, out size, data);
					}
					else
					{
						return 1;
					}
					offset += 4 + data.Length;
				}
				Marshal.WriteInt64(pSize, offset);
				return 0;
			}
		}
	}
}
