/*
 * Edits one tag entry's variable kind, data type and address in a fixed row of controls. Each
 * combo box's selected index maps straight to VAL_KIND or DATA_TYPE. The address box is read-only,
 * so the address changes only through the Address property. The address button opens a modal
 * DeviceInput that gets this control as its owner, and subclasses pick that dialog by overriding
 * NewDeviceInput.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// A tag entry's variable kind, data type and address; the address button opens DeviceInput
	/// (the bit group for a BOOL tag, else the word group).
	/// </summary>
	public class TagEntryControl : UserControl
	{
		private ComboBox cbValKind;
		private ComboBox cbDataType;
		private TextBox edAddress;
		private Button bnAddress;

		public TagEntryControl()
		{
			ResourceManager resMgr = new ResourceManager(GetType().Namespace + ".String", Assembly.GetExecutingAssembly());
			// The resource text is split on ',' into at most four items, and a fourth part keeps
			// any further commas. ValKind casts the selected index, so the item order must follow
			// VAL_KIND.
			cbValKind = NewCombo("cbValKind", 8, resMgr.GetString("STR_VARIABLE_KIND").Split(new char[] { ',' }, 4));
			string[] astrDataType = new string[(int)DATA_TYPE.ALL];
			// Item i is the name of (DATA_TYPE)i, so DataType casts SelectedIndex back with no
			// lookup.
			for (int i = 0; i < astrDataType.Length; i++)
			{
				astrDataType[i] = ((DATA_TYPE)i).ToString();
			}
			cbDataType = NewCombo("cbDataType", 136, astrDataType);
			edAddress = new TextBox();
			edAddress.Name = "edAddress";
			edAddress.ReadOnly = true;
			edAddress.SetBounds(264, 8, 100, 21);
			bnAddress = new Button();
			bnAddress.Name = "bnAddress";
			bnAddress.Text = "...";
			bnAddress.SetBounds(368, 7, 28, 23);
			bnAddress.Click += new EventHandler(bnAddress_Click);
			Controls.AddRange(new Control[] { cbValKind, cbDataType, edAddress, bnAddress });
			Size = new System.Drawing.Size(400, 36);
			ValKind = VAL_KIND.PUBLIC;
			DataType = DATA_TYPE.WORD;
		}

		private ComboBox NewCombo(string strName, int x, object[] items)
		{
			ComboBox combo = new ComboBox();
			combo.Name = strName;
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Items.AddRange(items);
			combo.SetBounds(x, 8, 120, 21);
			return combo;
		}

		public VAL_KIND ValKind
		{
			get { return (VAL_KIND)cbValKind.SelectedIndex; }
			set { cbValKind.SelectedIndex = (int)value; }
		}

		public DATA_TYPE DataType
		{
			get { return (DATA_TYPE)cbDataType.SelectedIndex; }
			set { cbDataType.SelectedIndex = (int)value; }
		}

		public string Address
		{
			get { return edAddress.Text; }
			set { edAddress.Text = value; }
		}

		protected virtual DeviceInput NewDeviceInput(bool bBit)
		{
			return new DeviceInput(this, bBit);
		}

		private void bnAddress_Click(object sender, EventArgs e)
		{
			// A BOOL tag opens the bit group and any other type the word group. The using block
			// disposes the dialog once it closes.
			using (DeviceInput dlg = NewDeviceInput(DataType == DATA_TYPE.BOOL))
			{
				dlg.ShowDialog(this);
			}
		}
	}
}
