/*
 * Runs the example host program inside the test process with the given arguments, captures
 * everything it writes to the console, and lets a test act on the first new visible form from a
 * WinForms timer while the host's dialog runs. The host's output, with carriage returns removed,
 * is the test's result: the jobs tested print the driver's name or maker, the keys a page changed
 * after OK, or nothing after Cancel. Tests never run in parallel, because the console and the list
 * of open forms are shared by the whole process.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradeVel.Drivers.Tests
{
	/// <summary>Runs the example host as the README starts it, pressing a dialog button from a timer.</summary>
	public static class Host
	{
		/// <summary>
		/// Starts at 100 and grows by one per call; nothing resets it during the test run.
		/// </summary>
		private static uint s_nextId = 100;

		/// <summary>A fresh driver id, so each test has a property store of its own.</summary>
		public static uint NewId()
		{
			// Returns the current value before incrementing, so the first call gives 100 and the
			// next 101.
			return s_nextId++;
		}

		/// <summary>Runs the host; drive gets the first form that it opens.</summary>
		public static string Run(Action<Form> drive, params string[] args)
		{
			// Forms already open before the host starts are recorded so that the timer acts only
			// on a form the host itself opens.
			System.Collections.Generic.List<Form> before = new System.Collections.Generic.List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				before.Add(form);
			}
			// A WinForms timer ticks on the UI thread through the message loop, so it keeps firing
			// while Main is blocked inside the host's modal dialog.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					// With a null drive no form is ever handed over, and the timer simply ticks
					// until it is disposed.
					if (form.Visible && drive != null && !before.Contains(form))
					{
						// The timer is stopped before drive runs, so a later tick cannot hand the
						// same form over a second time while drive is still working on it.
						timer.Stop();
						drive(form);
						return;
					}
				}
			};
			timer.Start();
			TextWriter stdout = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				// Main returns only after the host has finished, so the captured output is
				// complete once this call is done.
				EditorHost.Program.Main(args);
			}
			finally
			{
				// The finally block puts the console back and disposes the timer even if Main
				// throws, so the next test starts from a clean state.
				Console.SetOut(stdout);
				timer.Dispose();
			}
			// Carriage returns are stripped so that expected strings can use plain \n line ends.
			return output.ToString().Replace("\r", "");
		}

		public static T Find<T>(Control root, string name) where T : Control
		{
			// The search covers nested controls; if no control has that name, indexing into the
			// empty result throws and the test fails.
			return (T)root.Controls.Find(name, true)[0];
		}

		public static void Click(Form form, string text)
		{
			// Only the form's direct children are checked, and every button with that exact text
			// is clicked.
			foreach (Control ctl in form.Controls)
			{
				if (ctl is Button && ctl.Text == text)
				{
					((Button)ctl).PerformClick();
				}
			}
		}
	}

	public class HostTests
	{
		[Theory]
		[InlineData("TALVANEX_CN")]
		[InlineData("SIES7SIO")]
		public void NameAndMakerComeFromTheDriversStringTable(string driver)
		{
			string name = Host.Run(null, driver, "name").Trim();
			string maker = Host.Run(null, driver, "maker").Trim();
			Assert.NotEqual("", name);
			Assert.NotEqual("", maker);
			Assert.NotEqual(name, maker);
		}

		[Fact]
		public void OkSavesThePageAndPrintsTheChangedKeys()
		{
			string output = Host.Run(delegate (Form form)
			{
				// After index 5 is picked, only the model key changes from its default of 00 to
				// 05; UnitNo stays at the preset 7, so it is not printed.
				Host.Find<ComboBox>(form, "SERIES").SelectedIndex = 5;
				Host.Click(form, "OK");
			}, "TALVANEX_CN", "guimachinesio", "[node],UnitNo=7");
			Assert.Equal("[node],model=05\n", output);
		}

		[Fact]
		public void CancelLeavesTheStoreAsItWas()
		{
			string output = Host.Run(delegate (Form form)
			{
				Host.Find<CheckBox>(form, "chBCCEnable").Checked = false;
				Host.Click(form, "Cancel");
			}, "SIES7SIO", "guimachinesio");
			Assert.Equal("", output);
		}

		[Fact]
		public void TheDevicePagesEnterKeySavesAndCloses()
		{
			// The area M is kept from the stored address and the byte number is padded to five
			// digits, so 12.3 is saved as M00012.3.
			string output = Host.Run(delegate (Form form)
			{
				Host.Find<TextBox>(form, "EditAddress").Text = "12.3";
				Host.Find<Button>(form, "BtnEnt").PerformClick();
			}, "SIES7SIO", "guibitdevice", "dev,address=M00001.0");
			Assert.Equal("dev,address=M00012.3\n", output);
		}
	}
}
