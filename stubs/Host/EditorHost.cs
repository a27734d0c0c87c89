// Stand-in for the editor that loads the driver plug-ins: the example host. It loads a driver
// by name, opens one of its pages from NewGUI in a dialog with OK/Cancel (or makes the summary,
// name and inquiry calls), seeds the driver's property store from key=value arguments, and
// prints the store's changed keys when the page closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.EditorHost
{
	public static class Program
	{
		public const uint DriverID = 1;

		/// <summary>EditorHost DRIVER WHAT [key=value ...]; WHAT is a page group (guiportsio,
		/// guimachinesio, guibitdevice, guiworddevice, guidsystemdevice), name, maker,
		/// summary:KEY (e.g. summary:[node,summary]) or inquiry:KEY.</summary>
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: BradeVel.EditorHost DRIVER WHAT [key=value ...]");
				return 2;
			}
			DriverProperty driver = LoadDriver(args[0]);
			IDriverAPIs api = driver.DriverAPIs(DriverID);
			if (args[1] == "copy")
			{
				return OmrEtipCopy.Run(driver, api, args);
			}
			List<string> keys = new List<string>(new string[] { "dev,model", "dev,address" });
			foreach (string group in new string[] { "guiportsio", "guimachinesio" })
			{
				uint count;
				api.EnumPropertyCount(group, out count);
				for (uint i = 0; i < count; i++)
				{
					string key;
					api.EnumProperty(group, i, out key);
					keys.Add(key);
				}
			}
			for (int i = 2; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				string key = args[i].Substring(0, eq);
				api[key] = args[i].Substring(eq + 1);
				if (!keys.Contains(key))
				{
					keys.Add(key);
				}
			}
			ProjectFile.Load(api, args);
			string what = args[1];
			if (what == "tags")
			{
				return OmrEtipTags.Run(driver, api, args);
			}
			if (what == "tagscreen")
			{
				return TagScreens.Run(driver, api);
			}
			if (what == "name" || what == "maker" || what.StartsWith("summary:") || what.StartsWith("inquiry:"))
			{
				Console.WriteLine(what == "name" ? driver.GetPropertyName(DriverID)
					: what == "maker" ? driver.GetPropertyMakerName(DriverID)
					: what.StartsWith("summary:") ? driver.GetPropertySummary(DriverID, what.Substring(8))
					: driver.InQuiry(DriverID, what.Substring(8)));
				return 0;
			}
			Dictionary<string, object> before = new Dictionary<string, object>();
			foreach (string key in keys)
			{
				before[key] = api[key];
			}
			DriverControl page = driver.NewGUI(DriverID, what) as DriverControl;
			if (page == null)
			{
				Console.Error.WriteLine("no page for " + what);
				return 1;
			}
			bool saved = ShowPage(page);
			foreach (string key in keys)
			{
				if (!Equals(before[key], api[key]))
				{
					Console.WriteLine("{0}={1}", key, api[key]);
				}
			}
			return saved ? 0 : 1;
		}

		/// <summary>The driver assembly BradeVel.Drivers.NAME beside this program, and its
		/// DriverProperty.</summary>
		public static DriverProperty LoadDriver(string name)
		{
			string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
			Assembly assembly = Assembly.LoadFrom(Path.Combine(dir, "BradeVel.Drivers." + name + ".dll"));
			return (DriverProperty)Activator.CreateInstance(assembly.GetType("BradeVel.Drivers." + name + ".DriverProperty"));
		}

		/// <summary>Loads the page, shows it; OK saves it (and stays open when the page refuses),
		/// as does the page's own Enter; Cancel leaves the store as it is.</summary>
		public static bool ShowPage(DriverControl page)
		{
			page.DoDataExchange(false);
			using (Form dialog = new Form())
			{
				Button ok = new Button();
				Button cancel = new Button();
				ok.Text = "OK";
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				page.Location = new System.Drawing.Point(0, 0);
				ok.SetBounds(page.Width - 168, page.Height + 8, 80, 26);
				cancel.SetBounds(page.Width - 84, page.Height + 8, 80, 26);
				ok.Click += delegate
				{
					if (page.DoDataExchange(true) == 0)
					{
						dialog.DialogResult = DialogResult.OK;
					}
				};
				page.Closed += delegate { dialog.DialogResult = DialogResult.OK; };
				dialog.Text = page.Group;
				dialog.ClientSize = new System.Drawing.Size(Math.Max(page.Width, 200), page.Height + 42);
				dialog.Controls.Add(page);
				dialog.Controls.Add(ok);
				dialog.Controls.Add(cancel);
				dialog.CancelButton = cancel;
				return dialog.ShowDialog() == DialogResult.OK;
			}
		}
	}
}
