// Stand-in for the editor SDK's DriverControl: the base of every driver settings page. It moves
// values between the page's controls and the driver's property store (m_api) and builds the
// page's summary from the titles in m_TitleTbl.
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public partial class DriverControl : UserControl, IDriverControl
	{
		protected IDriverAPIs m_api;
		/// <summary>Title of each property key shown in the summary, in the order they were added.</summary>
		protected OrderedDictionary m_TitleTbl = new OrderedDictionary();
		private string m_strGroup;

		public event EventHandler Closed;

		public IDriverAPIs DriverAPIs
		{
			get { return m_api; }
			set { m_api = value; }
		}

		public virtual string Group
		{
			get { return m_strGroup; }
			set { m_strGroup = value; }
		}

		/// <summary>true: controls to the store; false: store to controls. 0 is success.</summary>
		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		public uint UpdateData(bool bSave)
		{
			return DoDataExchange(bSave);
		}

		/// <summary>Loads the stored values, then lists "title: value" for each titled key.</summary>
		public object GetSummary()
		{
			DoDataExchange(false);
			StringBuilder sb = new StringBuilder();
			foreach (System.Collections.DictionaryEntry entry in m_TitleTbl)
			{
				sb.AppendFormat("{0}: {1}", entry.Value, m_api[(string)entry.Key]).AppendLine();
			}
			return sb.ToString();
		}

		/// <summary>Sets every key of the page's group to the driver default, then shows them.</summary>
		public void SetDefaultValue(bool bUpdate)
		{
			uint count;
			m_api.EnumPropertyCount(Group, out count);
			for (uint i = 0; i < count; i++)
			{
				string key, value;
				if (m_api.EnumProperty(Group, i, out key) == 0 && m_api.GetDefaultProperty(key, out value) == 0)
				{
					m_api[key] = value;
				}
			}
			if (bUpdate)
			{
				DoDataExchange(false);
			}
		}

		public void PerformClosed(object sender, EventArgs e)
		{
			if (Closed != null)
			{
				Closed(sender, e);
			}
		}

		/// <summary>The child control of that name at any depth, or null.</summary>
		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public void ControlShow(string name, bool visible)
		{
			ControlGet(name).Visible = visible;
		}

		public void ControlEnable(string name, bool enable)
		{
			ControlGet(name).Enabled = enable;
		}

		protected void DDX_Radio(bool bSave, string ctlName, string key, string value)
		{
			DDX_Radio(bSave, (RadioButton)ControlGet(ctlName), key, value);
		}

		/// <summary>A radio button stands for one value of the key.</summary>
		protected void DDX_Radio(bool bSave, RadioButton ctl, string key, string value)
		{
			if (bSave)
			{
				if (ctl.Checked)
				{
					m_api[key] = value;
				}
			}
			else
			{
				ctl.Checked = value == (string)m_api[key];
			}
		}

		protected void DDX_Combo(bool bSave, string ctlName, string key, string[] codes)
		{
			DDX_Combo(bSave, (ComboBox)ControlGet(ctlName), key, codes);
		}

		/// <summary>The combo's items stand for the codes in list order.</summary>
		protected void DDX_Combo(bool bSave, ComboBox ctl, string key, string[] codes)
		{
			if (bSave)
			{
				if (ctl.SelectedIndex >= 0 && ctl.SelectedIndex < codes.Length)
				{
					m_api[key] = codes[ctl.SelectedIndex];
				}
			}
			else
			{
				int index = Array.IndexOf(codes, (string)m_api[key]);
				ctl.SelectedIndex = index < ctl.Items.Count ? index : -1;
			}
		}

		/// <summary>The control's text is the value; an up-down's Value follows its text.</summary>
		protected void DDX_Text(bool bSave, Control ctl, string key)
		{
			if (bSave)
			{
				m_api[key] = ctl.Text;
			}
			else if (m_api[key] != null)
			{
				ctl.Text = (string)m_api[key];
			}
			NumericUpDown ud = ctl as NumericUpDown;
			decimal value;
			if (ud != null && decimal.TryParse(ud.Text, out value) && value >= ud.Minimum && value <= ud.Maximum)
			{
				ud.Value = value;
			}
		}

		/// <summary>Checked is stored as "1", unchecked as "0".</summary>
		protected void DDX_Check(bool bSave, CheckBox ctl, string key)
		{
			if (bSave)
			{
				m_api[key] = ctl.Checked ? "1" : "0";
			}
			else
			{
				ctl.Checked = (string)m_api[key] == "1";
			}
		}
	}
}
