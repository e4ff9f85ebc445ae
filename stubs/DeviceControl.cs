// Stand-in for the screen editor's driver SDK, which is not to be had: the device address panel, with the
// device list, the address box and a keypad whose buttons have no behaviour beyond their names and tab order.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DeviceControl : DriverControl
	{
		/// <summary>Device code -> the name that the device list shows.</summary>
		protected Hashtable m_Tbl = new Hashtable();
		private ComboBox ComboDeviceType = new ComboBox();
		private TextBox EditAddress = new TextBox();

		public DeviceControl()
		{
			ComboDeviceType.Name = "ComboDeviceType";
			ComboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboDeviceType.Location = new Point(56, 8);
			ComboDeviceType.Size = new Size(72, 21);
			EditAddress.Name = "EditAddress";
			EditAddress.Location = new Point(136, 8);
			EditAddress.Size = new Size(136, 20);
			Controls.Add(ComboDeviceType);
			Controls.Add(EditAddress);
			string[] keys = { "A", "B", "C", "Back", "D", "E", "F", "Clr", "7", "8", "9", null, "4", "5", "6", null, "1", "2", "3", null, "0", "Ent" };
			for (int i = 0; i < keys.Length; i++)
			{
				if (keys[i] == null)
					continue;
				Button key = new Button();
				key.Name = "Btn" + keys[i];
				key.Text = keys[i];
				key.Location = new Point(56 + i % 4 * 54, 40 + i / 4 * 28);
				key.Size = new Size(50, 24);
				if (keys[i] == "Back")
					key.TabIndex = 5;
				Controls.Add(key);
			}
			Size = new Size(280, 208);
		}

		public void SetSeparator(string separator)
		{
			m_api.Separator = separator;
		}

		public virtual void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
		}
	}
}
