/*
 * UI tests of the node and LAN panels, the driver's summaries and its key query. Each test gets a
 * new driver from DriverTests and a new form, which TearDown disposes together with the panel on
 * it. Open puts the panel on the form and shows it before loading, as the editor does. Type writes
 * to a spinner's inner text box, so the tests can check what the panel does with text the spinner
 * has not taken up.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH.Tests
{
	[TestFixture]
	public class NodeAndLanTests : DriverTests
	{
		Form form;

		[SetUp]
		public void MakeForm()
		{
			form = new Form();
		}

		[TearDown]
		public void CloseForm()
		{
			form.Dispose();
		}

		// Opens the group's panel in a window and loads it, as the editor does.
		DriverControl Open(string group)
		{
			DriverControl panel = (DriverControl)driver.NewGUI(1, group);
			form.Controls.Add(panel);
			// The form is shown so that the Focus calls in the port test can move focus and raise
			// Leave.
			form.Show();
			panel.DoDataExchange(false);
			return panel;
		}

		// Types into a spinner's text box as a user does, without the spinner taking the text up.
		static void Type(Control spin, string text)
		{
			foreach (Control box in spin.Controls)
				if (box is TextBox)
					box.Text = text;
		}

		[Test]
		public void NodeSettingsLoadAndSave()
		{
			api["[node],ipaddress"] = "127.0.0.2";
			api["[node],portno"] = "12291";
			// datafrom 1 checks rAscii; saving with rBinary checked stores 0.
			api["[node],datafrom"] = "1";
			DriverControl panel = Open("guimachinelan");
			Assert.AreEqual("127.0.0.2", panel.ControlGet("ipControl").Text);
			Assert.AreEqual("12291", panel.ControlGet("udPort").Text);
			Assert.IsTrue(((RadioButton)panel.ControlGet("rAscii")).Checked);
			Assert.IsFalse(((RadioButton)panel.ControlGet("rBinary")).Checked);

			panel.ControlGet("ipControl").Text = "127.0.0.3";
			((RadioButton)panel.ControlGet("rBinary")).Checked = true;
			Assert.AreEqual(0u, panel.DoDataExchange(true));
			Assert.AreEqual("127.0.0.3", api["[node],ipaddress"]);
			// The port was not touched, so its loaded text saves back unchanged.
			Assert.AreEqual("12291", api["[node],portno"]);
			Assert.AreEqual("0", api["[node],datafrom"]);
		}

		[Test]
		public void PortSpinnerJumpsBetweenTheTwoPortsAndTakesOnlyDigits()
		{
			NumericUpDown port = (NumericUpDown)Open("guimachinelan").ControlGet("udPort");
			// The spinner steps straight between 12289 and 12291, skipping 12290.
			port.UpButton();
			Assert.AreEqual(12291m, port.Value);
			port.DownButton();
			Assert.AreEqual(12289m, port.Value);

			// OnKeyPress is protected, so reflection calls it to feed keys as typing would: 'a'
			// and '.' must be marked Handled, while '5' and backspace pass.
			MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (char key in "a.5\b")
			{
				KeyPressEventArgs press = new KeyPressEventArgs(key);
				onKeyPress.Invoke(port, new object[] { press });
				Assert.AreEqual(key == 'a' || key == '.', press.Handled, "key " + (int)key);
			}
		}

		[Test]
		public void DefaultButtonsPutBackTheDefaultsAndReload()
		{
			DriverControl node = Open("guimachinelan");
			api["[node],portno"] = "12291";
			api["[node],ipaddress"] = "127.0.0.2";
			((Button)node.ControlGet("Default")).PerformClick();
			Assert.AreEqual("12289", api["[node],portno"]);
			Assert.AreEqual("127.0.0.1", node.ControlGet("ipControl").Text);

			// Takes the node panel off the form before the LAN panel is added.
			form.Controls.Clear();
			DriverControl lan = Open("guiportlan");
			api["[lan],timeout"] = "9";
			((Button)lan.ControlGet("bnDefault")).PerformClick();
			Assert.AreEqual("3", api["[lan],timeout"]);
			Assert.AreEqual("3", lan.ControlGet("udTimeout").Text);
		}

		[Test]
		public void LanPanelExchangesItsSettingsWithTheModeAndPinsDefaultToTheCorner()
		{
			api["[lan],retry"] = "5";
			PortControl lan = (PortControl)Open("guiportlan");
			Assert.AreEqual(PortLANControl.enMode.modeTCPIP_ACT, lan.TcpMode);
			Assert.AreEqual("5", lan.ControlGet("udRetry").Text);
			// PortLANControl never sets bnDefault's location, so this checks that the group's
			// panel moves it to (325, 277).
			Assert.AreEqual(new Point(325, 277), lan.ControlGet("bnDefault").Location);
			// The text is only typed, so the save must read the spinner's text for 7 to reach the
			// setting.
			Type(lan.ControlGet("udTimeout"), "7");
			Assert.AreEqual(0u, lan.DoDataExchange(true));
			Assert.AreEqual("7", api["[lan],timeout"]);
			Assert.AreEqual("modeTCPIP_ACT", api["[lan],tcpmode"]);
		}

		[Test]
		public void SummariesListTheTitledSettingsOfNodeAndLanOnly()
		{
			api["[node],portno"] = "12291";
			string node = (string)driver.GetPropertySummary(1, "[node,summary]");
			StringAssert.Contains("Port number: 12291", node);
			StringAssert.Contains("IP address: 127.0.0.1", node);
			StringAssert.Contains("Data format: 0", node);
			string lan = (string)driver.GetPropertySummary(1, "[lan,summary]");
			StringAssert.Contains("Timeout (s): 3", lan);
			StringAssert.Contains("Retries: 3", lan);
			// Only the node and LAN summary keys give text; every other key gives null.
			foreach (string key in new string[] { "[sio,summary]", "[gmu,summary]", "[usb,summary]", "[driver,summary]", "other" })
				Assert.IsNull(driver.GetPropertySummary(1, key), key);
		}

		[Test]
		public void InQuiryAnswersWhetherTheSettingsHoldTheKey()
		{
			Assert.AreEqual(0u, driver.InQuiry(1, "[node],portno"));
			Assert.AreNotEqual(0u, driver.InQuiry(1, "[node],unknown"));
		}

		[Test]
		public void BadPortsArePutBackToTheLastGoodValue()
		{
			DriverControl panel = Open("guimachinelan");
			Control port = panel.ControlGet("udPort");
			// 12290 lies between the two allowed ports and the long value overflows; each makes
			// the save return 0xffff and puts 12289 into both the setting and the spinner.
			foreach (string bad in new string[] { "12290", "1228900000000000000000" })
			{
				api["[node],portno"] = null;
				Type(port, bad);
				Assert.AreEqual(0xffffu, panel.DoDataExchange(true), bad);
				Assert.AreEqual("12289", api["[node],portno"], bad);
				Assert.AreEqual("12289", port.Text, bad);
			}

			// With 12291 stored, leaving the spinner with 12290 typed must report the allowed
			// ports on Console.Error, which is caught by swapping the writer, and put 12291 back.
			api["[node],portno"] = "12291";
			port.Focus();
			Type(port, "12290");
			TextWriter console = Console.Error;
			StringWriter error = new StringWriter();
			Console.SetError(error);
			try
			{
				panel.ControlGet("ipControl").Focus();
			}
			finally
			{
				// Restored in finally so that a failing Focus cannot leave later tests writing to
				// the StringWriter.
				Console.SetError(console);
			}
			StringAssert.Contains("12289, 12291", error.ToString());
			Assert.AreEqual("12291", port.Text);
		}
	}
}
