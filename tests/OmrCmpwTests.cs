/*
 * Tests the OMR_CMPW signal-name picker that a device page opens from its Details button. Each
 * test first writes an SDF file of named signals beside the driver assembly, then runs the host on
 * a word or bit page for model 3. Modal arms a timer that finds the picker or a message box and
 * drives it, and this must happen before the click that opens the dialog, because that click
 * blocks until the dialog closes. Once the picker has closed, Run records the page's address box
 * and whether any picker is still open, then presses the host's OK or Cancel button, whose printed
 * keys the tests check.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BradeVel.Drivers.Tests
{
	/// <summary>Drives modal dialogs from a timer: the first visible open form that matches.</summary>
	internal static class Modal
	{
		public static void When(Func<Form, bool> match, Action<Form> act)
		{
			// The timer polls every 50 ms until a visible form matches; disposing it inside the
			// tick stops any further ticks before act runs.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Visible && match(form))
					{
						timer.Dispose();
						act(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Opens the page's Details button and hands the dialog it opens to act.</summary>
		public static void Details(Form host, Func<Form, bool> match, Action<Form> act)
		{
			// The timer must be armed first: PerformClick opens the modal picker and does not
			// return until it closes.
			When(match, act);
			Host.Find<Button>(host, "bnDetails").PerformClick();
		}

		/// <summary>Closes the message box that opens next and tells its caption and text.</summary>
		public static void Message(Action<string> seen)
		{
			// The box is matched by its type name, and its text is read from the private field
			// msgbox_text by reflection; seen receives "caption|text".
			When(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; }, delegate (Form box)
			{
				FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				seen(box.Text + "|" + text.GetValue(box));
				box.Close();
			});
		}

		/// <summary>Writes an SDF file where the driver's page looks for it.</summary>
		public static string Sdf(Type driverType, string file, string text)
		{
			string dir = Path.Combine(Path.GetDirectoryName(driverType.Assembly.Location), "SDF");
			Directory.CreateDirectory(dir);
			// Each | in the test text becomes a tab, which separates a signal's address from its
			// name; the picker test later splits its list items on that tab.
			File.WriteAllText(Path.Combine(dir, file), text.Replace("|", "\t"));
			return Path.Combine(dir, file);
		}
	}

	public class OmrCmpwTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so this initializer writes the file before
		/// every test and Dispose deletes it. The file holds a C0 word section, a C0 bit section
		/// marked -B, and a C1 word section; the file name carries 3, the same model that Run
		/// stores.
		/// </summary>
		private readonly string m_sdf = Modal.Sdf(typeof(OMR_CMPW.DeviceControl), "OMR_CMPW_3.sdf",
			"[C0-SigData]\nC00000|Status word\n[C0-SigDataEnd]\n"
			+ "[C0-SigData]-B\nC00001.00|Run\nC00001.01|Alarm 1\nC00002|Output\n[C0-SigDataEnd]-B\n"
			+ "[C1-SigData]\nC10000|Process value\nC10001|Set point\nC10002|Alarm value\n[C1-SigDataEnd]\n");

		public void Dispose()
		{
			File.Delete(m_sdf);
		}

		private static T Get<T>(Form form, string name) where T : Control
		{
			return Host.Find<T>(form, name);
		}

		/// <summary>
		/// Both fields are set inside the host callback after the picker has closed, and they are
		/// read by the asserts once Host.Run returns.
		/// </summary>
		private string m_shown;
		private bool m_open;

		/// <summary>Opens the page from the host, its picker from Details, drives the picker, notes
		/// the page's address box and whether a picker or SignalFlag is left open, then presses the
		/// host's button.</summary>
		private string Run(string group, string address, Action<Form> drive, string hostButton = "OK")
		{
			// Details does not return until the picker has closed, so the address box and the
			// open-picker check reflect the state after the picker was dismissed.
			return Host.Run(delegate (Form host)
			{
				Modal.Details(host, delegate (Form f) { return f is OMR_CMPW.SignalName; }, drive);
				// Only the number part is shown here: for C10001 the box reads 0001.
				m_shown = Host.Find<TextBox>(host, "EditAddress").Text;
				m_open = OMR_CMPW.DeviceControl.SignalFlag;
				foreach (Form f in Application.OpenForms)
				{
					// Any picker form still open also counts, on top of the SignalFlag value.
					m_open |= f is OMR_CMPW.SignalName;
				}
				Host.Click(host, hostButton);
			}, "OMR_CMPW", group, "dev,model=3", "dev,address=" + address);
		}

		[Theory]
		[InlineData("guiworddevice", "C10001", "C10000|C10001|C10002", 1)]
		[InlineData("guiworddevice", "C1000F", "C10000|C10001|C10002", 0)]
		[InlineData("guibitdevice", "C00001.01", "C00001.00|C00001.01|C00002", 1)]
		public void PickerListsTheSectionOfThePagesTypeAndSelectsTheCurrentAddress(string group, string address, string lines, int selected)
		{
			string listed = null;
			int index = -2;
			// A word page at C1 lists the C1 section, and a bit page lists the bit section. For
			// C10001 the matching line at index 1 is selected; C1000F matches no line, so the
			// first line is selected.
			Run(group, address, delegate (Form dlg)
			{
				ListBox list = Get<ListBox>(dlg, "lbSignalName");
				foreach (object item in list.Items)
				{
					// Each item holds the address and the name separated by a tab; only the
					// address part is kept, and the parts are joined with |.
					listed += (listed == null ? "" : "|") + item.ToString().Split('\t')[0];
				}
				index = list.SelectedIndex;
				Get<Button>(dlg, "btCancle").PerformClick();
			}, "Cancel");
			Assert.Equal(lines, listed);
			Assert.Equal(selected, index);
		}

		[Fact]
		public void SearchFindsTheNextLineWrappingAndWarnsOnEmptyOrNoMatch()
		{
			string warn = null, none = null;
			int first = -1, second = -1, entered = -1;
			Run("guiworddevice", "C10001", delegate (Form dlg)
			{
				ListBox list = Get<ListBox>(dlg, "lbSignalName");
				TextBox search = Get<TextBox>(dlg, "tbSearch");
				Button find = Get<Button>(dlg, "btSearch");
				search.Text = "VALUE";
				find.PerformClick();
				first = list.SelectedIndex;
				find.PerformClick();
				second = list.SelectedIndex;
				search.Text = "";
				Modal.Message(delegate (string m) { warn = m; });
				find.PerformClick();
				search.Text = "nothing";
				Modal.Message(delegate (string m) { none = m; });
				find.PerformClick();
				search.Text = "point";
				// 0x100 is the Win32 key-down message. Enter is first offered to the control's
				// preprocessing, and if that does not handle it, the message goes straight to
				// WndProc by reflection, so the text box's key handling sees it either way.
				Message key = Message.Create(search.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero);
				if (search.PreProcessControlMessage(ref key) != PreProcessControlState.MessageProcessed)
				{
					typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, new object[] { key });
				}
				// If Enter had closed the dialog, entered would stay -1; the later assert of 1
				// therefore shows that Enter ran a search and left the picker open.
				entered = dlg.Visible ? list.SelectedIndex : -1;
				Get<Button>(dlg, "btCancle").PerformClick();
			}, "Cancel");
			Assert.Equal(2, first);
			Assert.Equal(0, second);
			Assert.Equal(1, entered);
			Assert.Equal("Warning|Enter the text to search for.", warn);
			Assert.Equal("Information|No signal contains the search text.", none);
		}

		[Theory]
		[InlineData("guiworddevice", "C10000", 2, false, "dev,address=C10002\n")]
		[InlineData("guibitdevice", "C00001.00", 1, false, "dev,address=C00001.01\n")]
		[InlineData("guibitdevice", "C00001.00", 2, true, "dev,address=C00002.00\n")]
		public void SelectWritesTheLinesAddressBackAndCloses(string group, string address, int line, bool doubleClick, string output)
		{
			// The written address takes the line's format for the page: on a bit page the line
			// C00002 is written back as C00002.00.
			string printed = Run(group, address, delegate (Form dlg)
			{
				ListBox list = Get<ListBox>(dlg, "lbSignalName");
				list.SelectedIndex = line;
				if (doubleClick)
				{
					// The cursor is placed in the middle of the item, and then OnDoubleClick is
					// raised by reflection, because ListBox has no public way to raise it.
					Rectangle item = list.GetItemRectangle(line);
					Cursor.Position = list.PointToScreen(new Point(item.X + 4, item.Y + item.Height / 2));
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
				}
				else
				{
					Get<Button>(dlg, "btSelect").PerformClick();
				}
			});
			// The picker must be closed and SignalFlag cleared once a selection has been made.
			Assert.False(m_open);
			Assert.Equal(output, printed);
		}

		[Fact]
		public void SelectOnASectionMissingFromTheFileKeepsTheAddress()
		{
			int count = -1;
			// The file has no C3 section, so the list is empty; Select then leaves the address at
			// 0001, and OK prints nothing because no key changed.
			string printed = Run("guiworddevice", "C30001", delegate (Form dlg)
			{
				count = Get<ListBox>(dlg, "lbSignalName").Items.Count;
				Get<Button>(dlg, "btSelect").PerformClick();
			});
			Assert.Equal(0, count);
			Assert.False(m_open);
			Assert.Equal("0001", m_shown);
			Assert.Equal("", printed);
		}

		[Fact]
		public void CancelRestoresThePagesAddress()
		{
			// A line is selected but the dialog is cancelled, so the page still shows 0001 and
			// nothing is printed.
			string printed = Run("guiworddevice", "C10001", delegate (Form dlg)
			{
				Get<ListBox>(dlg, "lbSignalName").SelectedIndex = 2;
				Get<Button>(dlg, "btCancle").PerformClick();
			});
			Assert.Equal("0001", m_shown);
			Assert.False(m_open);
			Assert.Equal("", printed);
		}

		[Fact]
		public void ResizingMovesTheButtonsAndGrowsTheListKeepingItsGap()
		{
			Rectangle list0 = Rectangle.Empty, list1 = Rectangle.Empty, select0 = Rectangle.Empty, select1 = Rectangle.Empty, cancel0 = Rectangle.Empty, cancel1 = Rectangle.Empty;
			Run("guiworddevice", "C10001", delegate (Form dlg)
			{
				list0 = Get<ListBox>(dlg, "lbSignalName").Bounds;
				select0 = Get<Button>(dlg, "btSelect").Bounds;
				cancel0 = Get<Button>(dlg, "btCancle").Bounds;
				// The dialog grows by 40 pixels in width and 60 in height. Select moves down 60
				// only, Cancel moves right 40 and down 60, and the list grows by the full amount,
				// so the gap from the list's bottom edge to Select stays the same.
				dlg.Size = new Size(dlg.Width + 40, dlg.Height + 60);
				list1 = Get<ListBox>(dlg, "lbSignalName").Bounds;
				select1 = Get<Button>(dlg, "btSelect").Bounds;
				cancel1 = Get<Button>(dlg, "btCancle").Bounds;
				Get<Button>(dlg, "btCancle").PerformClick();
			}, "Cancel");
			Assert.Equal(new Point(select0.X, select0.Y + 60), select1.Location);
			Assert.Equal(new Point(cancel0.X + 40, cancel0.Y + 60), cancel1.Location);
			Assert.Equal(new Size(list0.Width + 40, list0.Height + 60), list1.Size);
			Assert.Equal(select0.Y - list0.Bottom, select1.Y - list1.Bottom);
		}
	}
}
