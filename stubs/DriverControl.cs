// Stand-in for the screen editor's driver SDK, which is not to be had: the base of every settings panel,
// which exchanges the panel's controls with the driver's settings.
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected DriverAPI m_api;
		/// <summary>Setting key -> the title that the summary shows for it.</summary>
		protected Hashtable m_TitleTbl = new Hashtable();
		/// <summary>Exchanged control -> its setting key.</summary>
		protected Hashtable m_Event = new Hashtable();
		private string m_Group;

		public DriverAPI DriverAPIs
		{
			get { return m_api; }
			set { m_api = value; }
		}

		public string Group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}

		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public void DDX_Text(bool bSave, Control ctrl, string key)
		{
			// The editor checks a spinner when it loses focus.
			if (!m_Event.ContainsKey(ctrl) && ctrl is UpDownBase)
				ctrl.Leave += new EventHandler(SpinLeave);
			m_Event[ctrl] = key;
			if (bSave)
			{
				m_api[key] = ctrl.Text;
				return;
			}
			string text = m_api[key] as string;
			ctrl.Text = text;
			// Mono's spinner does not always take up a text set in code, so its value is set to match.
			NumericUpDown spin = ctrl as NumericUpDown;
			decimal value;
			if (spin != null && decimal.TryParse(text, out value) && value >= spin.Minimum && value <= spin.Maximum)
				spin.Value = value;
		}

		public void DDX_Radio(bool bSave, RadioButton ctrl, string key, string value)
		{
			m_Event[ctrl] = key;
			if (!bSave)
				ctrl.Checked = value.Equals(m_api[key]);
			else if (ctrl.Checked)
				m_api[key] = value;
		}

		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		public virtual bool EventLeaveSpin(object sender)
		{
			return true;
		}

		private void SpinLeave(object sender, EventArgs e)
		{
			EventLeaveSpin(sender);
		}

		/// <summary>Stands in for the editor's message box, so that nothing modal blocks a run.</summary>
		public void ShowRangeError(string range)
		{
			Console.Error.WriteLine("Out of range: the allowed values are {0}.", range);
		}

		public void SetDefaultValue(bool bLoad)
		{
			foreach (string key in new ArrayList(m_Event.Values))
				m_api[key] = m_api.GetDefault(key);
			if (bLoad)
				DoDataExchange(false);
		}

		public object GetSummary()
		{
			ArrayList keys = new ArrayList(m_TitleTbl.Keys);
			keys.Sort();
			StringBuilder summary = new StringBuilder();
			foreach (string key in keys)
				summary.AppendFormat("{0}: {1}", m_TitleTbl[key], m_api[key]).AppendLine();
			return summary.ToString();
		}
	}
}
