// Stand-in for the editor's tag screens (WHAT "tagscreen"): the driver's main tag screen (its
// TagMainInfoForm) on a new tag file of the driver's tag data, then, when the file holds tags, the
// driver's tag address control (its TagAddressControl) in a dialog to choose one. On closing it
// prints the file's tags and data types, and the tag chosen.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.EditorHost
{
	public static class TagScreens
	{
		public static int Run(DriverProperty driver, IDriverAPIs api)
		{
			TagFile file = NewTagFile(driver, api);
			using (TagMainInfoForm main = NewMainForm(driver, api, file))
			{
				main.ShowDialog();
			}
			foreach (TagInfo tag in file.Tags)
			{
				Console.WriteLine("tag {0}:{1} {2}", tag.Name, tag.TypeName, tag.Comment);
			}
			foreach (TagDataType type in file.DataTypes)
			{
				Console.WriteLine("type {0}:{1}", type.Name, (TagDataType.TypeID)type.Type);
			}
			string chosen = file.Tags.Count == 0 ? null : ChooseTag(driver, file);
			if (chosen != null)
			{
				Console.WriteLine("address=" + chosen);
			}
			return 0;
		}

		/// <summary>A new tag file of the driver's tag data, on the driver's APIs.</summary>
		public static TagFile NewTagFile(DriverProperty driver, IDriverAPIs api)
		{
			DriverTagData tagData = driver.NewDriverTagDataHelper();
			TagFile file = tagData.NewTagFileHelper();
			file.Parent = tagData;
			file.DriverAPIs = api;
			return file;
		}

		/// <summary>The driver's main tag screen on the file (not shown yet); the PLC code is the model.</summary>
		public static TagMainInfoForm NewMainForm(DriverProperty driver, IDriverAPIs api, TagFile file)
		{
			TagMainInfoForm form = (TagMainInfoForm)Activator.CreateInstance(DriverType(driver, typeof(TagMainInfoForm)));
			form.Initialize(driver, api, file, Convert.ToUInt32(api["dev,model"]));
			return form;
		}

		/// <summary>The tag (or "Tag.Member") chosen in the driver's tag address control; null on Cancel.</summary>
		public static string ChooseTag(DriverProperty driver, TagFile file)
		{
			TagAddressControl control = (TagAddressControl)Activator.CreateInstance(DriverType(driver, typeof(TagAddressControl)), Program.DriverID);
			using (Form dialog = new Form())
			{
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				ok.SetBounds(control.Width - 168, control.Height + 8, 80, 26);
				cancel.SetBounds(control.Width - 84, control.Height + 8, 80, 26);
				ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				dialog.Text = "Tag";
				dialog.ClientSize = new Size(control.Width, control.Height + 42);
				dialog.Controls.AddRange(new Control[] { control, ok, cancel });
				control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				dialog.CancelButton = cancel;
				control.Initialize(file);
				return dialog.ShowDialog() == DialogResult.OK ? control.SelectedTagName : null;
			}
		}

		/// <summary>The driver's own class deriving from an SDK screen class.</summary>
		private static Type DriverType(DriverProperty driver, Type sdkType)
		{
			return driver.GetType().Assembly.GetTypes().First(type => sdkType.IsAssignableFrom(type) && !type.IsAbstract);
		}
	}
}
