/*
 * NUnit tests of the driver's device address panels for the system, bit and word groups, each run
 * on a new driver from DriverTests. Open makes a group's panel and initialises it with model 0 and
 * the stored "dev,address" before any exchange. The tests then load with DoDataExchange(false) and
 * read controls found by name, or type into the controls and save with DoDataExchange(true) to
 * check what lands in "dev,address". Setting YOK_LETH_SPECIAL_DEVICE to "1" widens the device
 * lists.
 */
using System.Windows.Forms;
using NUnit.Framework;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH.Tests
{
	[TestFixture]
	public class DeviceTests : DriverTests
	{
		// Makes the group's panel as the editor's device dialog does.
		DeviceControl Open(string group)
		{
			DeviceControl panel = (DeviceControl)driver.NewGUI(1, group);
			panel.ControlInitialize(group, 0, (string)api["dev,address"]);
			return panel;
		}

		/// <summary>
		/// Gives the names in list order, so AreEqual checks the order and AreEquivalent does not.
		/// </summary>
		static string[] Devices(DeviceControl panel)
		{
			ComboBox list = (ComboBox)panel.ControlGet("ComboDeviceType");
			string[] names = new string[list.Items.Count];
			list.Items.CopyTo(names, 0);
			return names;
		}

		[Test]
		public void EachGroupListsItsDevicesAndTheSpecialOnesOnlyWhenSet()
		{
			// The system group lists D alone; the bit and word lists are compared without regard
			// to order.
			CollectionAssert.AreEqual(new string[] { "D" }, Devices(Open("guidsystemdevice")));
			CollectionAssert.AreEquivalent(new string[] { "X", "Y", "I", "E", "M", "L", "TU", "CU", "D", "B", "F", "R", "Z", "W" }, Devices(Open("guibitdevice")));
			string[] word = { "D", "B", "F", "R", "Z", "W", "TP", "TI", "TS", "CP", "CI", "CS", "X", "Y", "I", "E", "M", "L" };
			CollectionAssert.AreEquivalent(word, Devices(Open("guiworddevice")));

			// With the special setting on, the word list gains the nine special names: the length
			// check rules out any other addition.
			api["YOK_LETH_SPECIAL_DEVICE"] = "1";
			CollectionAssert.Contains(Devices(Open("guibitdevice")), "INF4");
			string[] special = { "SW", "INF1", "INF2", "INF3", "INF4", "INF5", "PRI", "ULR", "ERH" };
			Assert.AreEqual(word.Length + special.Length, Devices(Open("guiworddevice")).Length);
			CollectionAssert.IsSubsetOf(special, Devices(Open("guiworddevice")));
		}

		[Test]
		public void LoadShowsTheStoredAddress()
		{
			api["dev,address"] = "2D100";
			DeviceControl panel = Open("guiworddevice");
			Assert.AreEqual(0u, panel.DoDataExchange(false));
			// "2D100" splits into CPU 2, shown both in textBox1 and in the nCpuNo spinner, device
			// D and address 100.
			Assert.AreEqual("2", panel.ControlGet("textBox1").Text);
			Assert.AreEqual(2m, ((NumericUpDown)panel.ControlGet("nCpuNo")).Value);
			Assert.AreEqual("D", panel.ControlGet("ComboDeviceType").Text);
			Assert.AreEqual("100", panel.ControlGet("EditAddress").Text);
		}

		[Test]
		public void EveryListedDeviceLoadsUnderItsOwnName()
		{
			api["YOK_LETH_SPECIAL_DEVICE"] = "1";
			foreach (string group in new string[] { "guidsystemdevice", "guibitdevice", "guiworddevice" })
			{
				DeviceControl panel = Open(group);
				foreach (string device in Devices(panel))
				{
					api["dev,address"] = "3" + device + "7";
					Assert.AreEqual(0u, panel.DoDataExchange(false), group + " " + device);
					Assert.AreEqual(device, panel.ControlGet("ComboDeviceType").Text, group);
					Assert.AreEqual("7", panel.ControlGet("EditAddress").Text, group + " " + device);
				}
			}
		}

		[Test]
		public void AnAddressThatDoesNotParseOrIsNotListedIsReplacedByTheGroupsDefault()
		{
			// Each row is the group, the stored address and the expected default: "9Q" does not
			// parse, TP is not in the bit list and W is not in the system list; the bit group
			// falls back to 1M1 and the others to 1D1.
			string[,] cases = { { "guiworddevice", "9Q", "1D1" }, { "guibitdevice", "1TP5", "1M1" }, { "guidsystemdevice", "1W3", "1D1" } };
			for (int i = 0; i < cases.GetLength(0); i++)
			{
				api["dev,address"] = cases[i, 1];
				DeviceControl panel = Open(cases[i, 0]);
				Assert.AreEqual(0u, panel.DoDataExchange(false), cases[i, 0]);
				Assert.AreEqual(cases[i, 2], api["dev,address"], cases[i, 0]);
				// Substring(1, 1) takes the device name from the expected default, e.g. "M" from
				// "1M1".
				Assert.AreEqual(cases[i, 2].Substring(1, 1), panel.ControlGet("ComboDeviceType").Text, cases[i, 0]);
				Assert.AreEqual("1", panel.ControlGet("EditAddress").Text, cases[i, 0]);
			}
		}

		[Test]
		public void SaveStoresTheAddressInTheDriversSpelling()
		{
			DeviceControl panel = Open("guibitdevice");
			panel.DoDataExchange(false);
			panel.ControlGet("textBox1").Text = "3";
			panel.ControlGet("ComboDeviceType").Text = "W";
			// The leading zero is dropped and ".5" kept as the bit, so CPU 3, W and "0100.5" save
			// as "3W100.5".
			panel.ControlGet("EditAddress").Text = "0100.5";
			Assert.AreEqual(0u, panel.DoDataExchange(true));
			Assert.AreEqual("3W100.5", api["dev,address"]);
		}

		[Test]
		public void CpuNumberBoxAndSpinnerFollowEachOther()
		{
			DeviceControl panel = Open("guiworddevice");
			panel.DoDataExchange(false);
			NumericUpDown spin = (NumericUpDown)panel.ControlGet("nCpuNo");
			panel.ControlGet("textBox1").Text = "4";
			// The box and the spinner update each other in both directions.
			Assert.AreEqual(4m, spin.Value);
			spin.Value = 2;
			Assert.AreEqual("2", panel.ControlGet("textBox1").Text);
		}

		[Test]
		public void BadEntriesAndAnEarlyExchangeFail()
		{
			DeviceControl panel = (DeviceControl)driver.NewGUI(1, "guiworddevice");
			// An exchange before ControlInitialize fails with uint.MaxValue.
			Assert.AreEqual(uint.MaxValue, panel.DoDataExchange(false));
			panel.ControlInitialize("guiworddevice", 0, null);
			panel.DoDataExchange(false);

			panel.ControlGet("EditAddress").Text = "12a";
			Assert.AreEqual(uint.MaxValue, panel.DoDataExchange(true));
			// A rejected save leaves "dev,address" at 1D1.
			Assert.AreEqual("1D1", api["dev,address"]);
			panel.ControlGet("EditAddress").Text = "5";
			// CPU entries outside 1 to 4, empty, not numeric, mixed, or too long for 32 bits all
			// fail.
			foreach (string cpu in new string[] { "5", "", "x", "1a", "99999999999" })
			{
				panel.ControlGet("textBox1").Text = cpu;
				Assert.AreEqual(uint.MaxValue, panel.DoDataExchange(true), "CPU " + cpu);
				Assert.AreEqual("1D1", api["dev,address"], "CPU " + cpu);
			}
		}
	}
}
