// Stand-in for the screen editor's driver SDK, which is not to be had: an IP address box whose Text is the address typed in it.
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class IPControl : UserControl
	{
		private TextBox m_Box = new TextBox();

		public IPControl()
		{
			m_Box.Dock = DockStyle.Fill;
			Controls.Add(m_Box);
		}

		public override string Text
		{
			get { return m_Box.Text; }
			set { m_Box.Text = value; }
		}
	}
}
