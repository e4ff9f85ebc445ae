// Stand-in for the screen editor's driver SDK, which is not to be had: the base of a driver's entry point,
// which keeps one settings object per driver ID.
using System.Collections;
using System.IO;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverProperty
	{
		private Hashtable m_APIs = new Hashtable();

		public virtual IDriverControl NewGUI(uint DriverID, string Group)
		{
			return null;
		}

		/// <summary>The driver's settings, starting from the defaults file that lies beside the driver's assembly.</summary>
		public DriverAPI DriverAPIs(uint DriverID)
		{
			DriverAPI api = (DriverAPI)m_APIs[DriverID];
			if (api == null)
			{
				api = new DriverAPI(Path.ChangeExtension(GetType().Assembly.Location, ".defaults"));
				m_APIs[DriverID] = api;
			}
			return api;
		}

		public virtual uint InQuiry(uint DriverID, string Key)
		{
			return DriverAPIs(DriverID)[Key] != null ? 0u : 1u;
		}

		public virtual object GetPropertySummary(uint DriverID, string strKey)
		{
			return null;
		}

		public virtual object GetPropertyName(uint DriverID)
		{
			return null;
		}

		public virtual object GetPropertyMakerName(uint DriverID)
		{
			return null;
		}
	}
}
