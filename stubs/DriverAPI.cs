// Stand-in for the screen editor's driver SDK, which is not to be had: the driver's API object, which keeps
// the driver's settings by key and converts device addresses between text and the driver's item bytes.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverAPI
	{
		private static readonly string[] DeviceNames = {
			"D", "Z", "W", "R", "B", "INF4", "F", "TP", "CP", "TS", "CS", "SW", "INF1", "PRI", "ULR",
			"ERH", "INF2", "INF3", "INF5", "TI", "CI", "X", "Y", "I", "M", "E", "L", "TU", "CU" };
		private static readonly byte[] DeviceCodes = {
			0, 1, 2, 3, 4, 5, 6, 96, 97, 99, 100, 101, 102, 103, 104,
			105, 106, 107, 108, 109, 110, 128, 129, 130, 131, 132, 136, 224, 226 };

		private Hashtable m_Settings;
		private Hashtable m_Defaults = new Hashtable();
		/// <summary>Stands between an address and its bit number; set by DeviceControl.SetSeparator.</summary>
		internal string Separator;

		public DriverAPI(string defaultsFile)
		{
			Read(defaultsFile, m_Defaults);
			m_Settings = (Hashtable)m_Defaults.Clone();
		}

		/// <summary>A key never set reads as null.</summary>
		public object this[string key]
		{
			get { return m_Settings[key]; }
			set { m_Settings[key] = value; }
		}

		public ICollection Keys
		{
			get { return m_Settings.Keys; }
		}

		/// <summary>Sets the settings that a file of key=value lines holds.</summary>
		public void Load(string file)
		{
			Read(file, m_Settings);
		}

		internal object GetDefault(string key)
		{
			return m_Defaults[key];
		}

		private static void Read(string file, Hashtable settings)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
					settings[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}

		/// <summary>
		/// Parses [CPU 1-4]NAME ADDRESS[SEPARATOR BIT]. The item holds the bit number (byte 0), whether there is
		/// one (byte 1), the device code (byte 2), the CPU number less one (byte 3) and the address (bytes 4-7).
		/// </summary>
		public uint StringToDeviceItem(ushort model, string text, out byte[] item, bool isBit)
		{
			item = null;
			if (string.IsNullOrEmpty(text))
				return 1;
			int start = 0;
			int cpu = 1;
			if (text[0] >= '0' && text[0] <= '9')
			{
				cpu = text[0] - '0';
				start = 1;
			}
			string name = text.Substring(start);
			int device = -1;
			for (int i = 0; i < DeviceNames.Length; i++)
			{
				if (name.StartsWith(DeviceNames[i], StringComparison.Ordinal)
					&& (device < 0 || DeviceNames[i].Length > DeviceNames[device].Length))
					device = i;
			}
			if (cpu < 1 || cpu > 4 || device < 0)
				return 1;
			string address = name.Substring(DeviceNames[device].Length);
			string bit = null;
			int separator = isBit && !string.IsNullOrEmpty(Separator) ? address.IndexOf(Separator, StringComparison.Ordinal) : -1;
			if (separator >= 0)
			{
				bit = address.Substring(separator + Separator.Length);
				address = address.Substring(0, separator);
			}
			uint number;
			byte bitNumber = 0;
			if (!uint.TryParse(address, NumberStyles.None, CultureInfo.InvariantCulture, out number)
				|| (bit != null && !byte.TryParse(bit, NumberStyles.None, CultureInfo.InvariantCulture, out bitNumber)))
				return 1;
			item = new byte[8];
			item[0] = bitNumber;
			item[1] = (byte)(bit != null ? 1 : 0);
			item[2] = DeviceCodes[device];
			item[3] = (byte)(cpu - 1);
			BitConverter.GetBytes(number).CopyTo(item, 4);
			return 0;
		}

		public uint DeviceItemToString(ushort model, byte[] item, out string text, bool isBit)
		{
			text = null;
			int device = item != null && item.Length == 8 ? Array.IndexOf(DeviceCodes, item[2]) : -1;
			if (device < 0)
				return 1;
			text = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", item[3] + 1, DeviceNames[device], BitConverter.ToUInt32(item, 4));
			if (isBit && item[1] != 0)
				text += Separator + item[0];
			return 0;
		}

		/// <summary>Type 1 is the bit group, 0 the system group and 2 the word group.</summary>
		public void GetDefaultAddress(ushort model, byte type, out byte[] item)
		{
			StringToDeviceItem(model, type == 1 ? "1M1" : "1D1", out item, false);
		}
	}
}
