/*
 * Gives every fixture a new driver and its settings object for ID 1 before each test, and checks
 * that NewGUI maps each known group to its panel type. Each panel it makes must share that same
 * settings object. An unknown group gives null, and the driver reports its name and maker.
 */
using System;
using NUnit.Framework;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH.Tests
{
	/// <summary>Each test starts from a new driver with its default settings.</summary>
	public abstract class DriverTests
	{
		protected DriverProperty driver;
		protected DriverAPI api;

		[SetUp]
		public void MakeDriver()
		{
			driver = new DriverProperty();
			api = driver.DriverAPIs(1);
		}
	}

	[TestFixture]
	public class DriverPropertyTests : DriverTests
	{
		[Test]
		public void NewGUIGivesEachGroupItsPanelAndReadsTheStringTable()
		{
			string[] groups = { "guiportlan", "guimachinelan", "guibitdevice", "guiworddevice", "guidsystemdevice" };
			Type[] types = { typeof(PortControl), typeof(MachineControl), typeof(DeviceControl), typeof(DeviceControl), typeof(DeviceControl) };
			for (int i = 0; i < groups.Length; i++)
			{
				DriverControl panel = (DriverControl)driver.NewGUI(1, groups[i]);
				Assert.AreEqual(types[i], panel.GetType());
				Assert.AreEqual(groups[i], panel.Group);
				Assert.AreSame(api, panel.DriverAPIs);
			}
			// guiportsio has no panel in this driver, so NewGUI gives null.
			Assert.IsNull(driver.NewGUI(1, "guiportsio"));
			Assert.AreEqual("PLC Ethernet link", driver.GetPropertyName(1));
			Assert.AreEqual("Generic PLC maker", driver.GetPropertyMakerName(1));
		}
	}
}
