// Stand-in for the editor's copying of screens between two OMR_ETIP projects (WHAT "copy"): the
// editor asks the source project's driver for the tags behind the copied addresses
// (NeedExtraSoftPLCInfo, ObtainExtraSoftPLCInfo), hands them to the target project's driver with
// the same addresses (MergeExtraSoftPLCInfo) and keeps the target project when its tags changed.
// It prints each call's result and the addresses as the merge left them.
using System;
using System.Collections.Generic;
using System.Text;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.OMR_ETIP;
using DriverProperty = BradeVel.Drivers.OMR_ETIP.DriverProperty;

namespace BradeVel.EditorHost
{
	public static class OmrEtipCopy
	{
		/// <summary>EditorHost OMR_ETIP copy SOURCE TARGET MODEL ADDRESS... [key=value ...]: SOURCE and
		/// TARGET are project files, MODEL the model of both (decimal or 0x hex); key=value seeds the
		/// target's property store.</summary>
		public static int Run(BradeVel.BaseClasses.EditDriver.DriverProperty driver, IDriverAPIs source, string[] args)
		{
			if (args.Length < 5)
			{
				Console.Error.WriteLine("usage: BradeVel.EditorHost OMR_ETIP copy SOURCE TARGET MODEL ADDRESS... [key=value ...]");
				return 2;
			}
			string[] targetProject = new string[] { "project=" + args[3] };
			IDriverAPIs target = driver.DriverAPIs(Program.DriverID + 1);
			ProjectFile.Load(source, new string[] { "project=" + args[2] });
			ProjectFile.Load(target, targetProject);
			ushort model = Convert.ToUInt16(args[4], args[4].StartsWith("0x") ? 16 : 10);
			List<string> addresses = new List<string>();
			for (int i = 5; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				if (eq < 0)
				{
					addresses.Add(args[i]);
				}
				else
				{
					target[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
				}
			}
			string[] addressList = addresses.ToArray();

			DriverAPIs sourceDriver = (DriverAPIs)source;
			bool need = sourceDriver.NeedExtraSoftPLCInfo(model);
			Console.WriteLine("NeedExtraSoftPLCInfo {0}", need);
			if (!need)
			{
				return 0;
			}
			byte[] data;
			uint result = sourceDriver.ObtainExtraSoftPLCInfo(model, addressList, out data);
			if (data == null)
			{
				Console.WriteLine("ObtainExtraSoftPLCInfo {0} no data", result);
				return 0;
			}
			Console.WriteLine("ObtainExtraSoftPLCInfo {0} {1} {2} tags", result, Encoding.Unicode.GetString(data, 0, 16), data[16] << 8 | data[17]);

			// The target project's extension file is loaded anew, as on switching projects.
			((DriverProperty)driver).m_extFile = null;
			result = ((DriverAPIs)target).MergeExtraSoftPLCInfo(model, addressList, data);
			Console.WriteLine("MergeExtraSoftPLCInfo {0}", result);
			foreach (string address in addressList)
			{
				Console.WriteLine(address);
			}
			if (result == 1)
			{
				ProjectFile.Save(target, targetProject);
			}
			return 0;
		}
	}
}
