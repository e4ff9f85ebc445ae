// Plays the screen editor's part: makes the driver's settings panel for a group, shows it with OK and Cancel,
// and on OK saves the panel into the driver's settings.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace Example
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			// Exit code 2 means a usage error, 1 a group with no panel and 0 a dialog that was
			// shown.
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Example.exe GROUP [SETTINGS]");
				return 2;
			}
			string group = args[0];
			// Without a settings file, OK writes nothing to disk and only prints the settings.
			string settings = args.Length > 1 ? args[1] : null;
			BradeVel.Drivers.YOK_LETH.DriverProperty driver = new BradeVel.Drivers.YOK_LETH.DriverProperty();
			// The same driver and ID give the panel this object, so values from Load are in place
			// when the panel loads.
			DriverAPI api = driver.DriverAPIs(1);
			if (settings != null)
				api.Load(settings);
			DriverControl panel = (DriverControl)driver.NewGUI(1, group);
			if (panel == null)
			{
				Console.Error.WriteLine("The driver has no panel for the group {0}.", group);
				return 1;
			}
			// Device panels need the group, model and stored address before their first exchange;
			// other panels load straight away.
			DeviceControl device = panel as DeviceControl;
			if (device != null)
				device.ControlInitialize(group, Convert.ToUInt16(api["dev,model"]), (string)api["dev,address"]);
			panel.DoDataExchange(false);

			Form form = new Form();
			form.Text = string.Format("{0} - {1}", driver.GetPropertyName(1), driver.GetPropertyMakerName(1));
			// The extra 40 pixels leave a strip under the panel for the two buttons, placed 8
			// pixels below the panel.
			form.ClientSize = new Size(panel.Width, panel.Height + 40);
			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(panel.Width - 160, panel.Height + 8);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.Location = new Point(panel.Width - 80, panel.Height + 8);
			form.Controls.AddRange(new Control[] { panel, ok, cancel });
			ok.Click += delegate
			{
				// A non-zero result means the panel rejected an entry, so the dialog stays open
				// for it to be corrected.
				if (panel.DoDataExchange(true) != 0)
					return;
				// The keys are sorted because a Hashtable gives no fixed order, and the saved file
				// should have one.
				ArrayList keys = new ArrayList(api.Keys);
				keys.Sort();
				StringWriter lines = new StringWriter();
				foreach (string key in keys)
					lines.WriteLine("{0}={1}", key, api[key]);
				if (settings != null)
					File.WriteAllText(settings, lines.ToString());
				Console.Write(lines);
				Console.Write(driver.GetPropertySummary(1, "[node,summary]"));
				Console.Write(driver.GetPropertySummary(1, "[lan,summary]"));
				form.Close();
			};
			cancel.Click += delegate { form.Close(); };
			Application.Run(form);
			return 0;
		}
	}
}
