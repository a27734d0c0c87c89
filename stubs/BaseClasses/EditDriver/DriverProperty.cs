// Stand-in for the editor SDK's DriverProperty: the base of each driver's DriverProperty, the class
// the editor calls. It hands out one native driver module (stubs/Native) per driver and driver id.
using System;
using System.Collections.Generic;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial class DriverProperty : IDriverProperty
	{
		private static readonly Dictionary<string, IDriverAPIs> s_apis = new Dictionary<string, IDriverAPIs>();

		public DriverProperty()
		{
		}

		public virtual IDriverControl NewGUI(UInt32 DriverID, String Group)
		{
			return null;
		}

		public virtual UInt32 InQuiry(UInt32 DriverID, String Key)
		{
			IDriverAPIs api = DriverAPIs(DriverID);
			return api == null ? 0 : api.InQuiry(Key);
		}

		public virtual Object GetPropertySummary(UInt32 DriverID, String strKey)
		{
			return null;
		}

		public virtual Object GetPropertyName(UInt32 DriverID)
		{
			return null;
		}

		public virtual Object GetPropertyMakerName(UInt32 DriverID)
		{
			return null;
		}

		/// <summary>The driver's native module for this id, opened on first use by the driver's
		/// name (the last part of its namespace); null when no such module exists.</summary>
		public virtual IDriverAPIs DriverAPIs(UInt32 DriverID)
		{
			lock (s_apis)
			{
				IDriverAPIs api;
				string ns = GetType().Namespace;
				string name = ns.Substring(ns.LastIndexOf('.') + 1);
				if (!s_apis.TryGetValue(name + "#" + DriverID, out api))
				{
					api = BradeVel.NativeModules.NativeDriver.Open(name);
					if (api != null)
					{
						s_apis[name + "#" + DriverID] = api;
					}
				}
				return api;
			}
		}
	}
}
