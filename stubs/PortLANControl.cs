// Stand-in for the screen editor's driver SDK, which is not to be had: the LAN port panel, with the connection
// mode and two plain LAN settings.
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class PortLANControl : DriverControl
	{
		public enum enMode { modeTCPIP_ACT }

		private Label label2 = new Label();
		private Label label9 = new Label();
		private Label lMode = new Label();
		private NumericUpDown udTimeout = new NumericUpDown();
		private NumericUpDown udRetry = new NumericUpDown();
		private Button bnDefault = new Button();
		private enMode m_Mode;

		public PortLANControl()
		{
			label2.Name = "label2";
			label2.Text = "Timeout (s)";
			label2.Location = new Point(16, 16);
			udTimeout.Name = "udTimeout";
			udTimeout.Location = new Point(136, 14);
			udTimeout.Minimum = 1;
			udTimeout.Maximum = 60;
			label9.Name = "label9";
			label9.Text = "Retries";
			label9.Location = new Point(16, 48);
			udRetry.Name = "udRetry";
			udRetry.Location = new Point(136, 46);
			udRetry.Maximum = 10;
			lMode.Name = "lMode";
			lMode.Location = new Point(16, 80);
			lMode.Size = new Size(240, 23);
			bnDefault.Name = "bnDefault";
			bnDefault.Text = "Default";
			bnDefault.Size = new Size(75, 23);
			Controls.AddRange(new Control[] { label2, udTimeout, label9, udRetry, lMode, bnDefault });
			m_TitleTbl["[lan],timeout"] = label2.Text;
			m_TitleTbl["[lan],retry"] = label9.Text;
			TcpMode = enMode.modeTCPIP_ACT;
		}

		public enMode TcpMode
		{
			get { return m_Mode; }
			set
			{
				m_Mode = value;
				lMode.Text = "Connection: " + (value == enMode.modeTCPIP_ACT ? "TCP/IP active" : value.ToString());
			}
		}

		public override uint DoDataExchange(bool bSave)
		{
			DDX_Text(bSave, udTimeout, "[lan],timeout");
			DDX_Text(bSave, udRetry, "[lan],retry");
			if (bSave)
				m_api["[lan],tcpmode"] = TcpMode.ToString();
			return 0;
		}
	}
}
