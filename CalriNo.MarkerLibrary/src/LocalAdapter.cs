/*
 * Provides one shared LocalAdapter through the static Instance property, created once when the
 * class is first used.
 */
using melmefen.LaserControl;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
	public sealed class LocalAdapter
	{
		static readonly LocalAdapter instance = new LocalAdapter();

		public LocalAdapter()
		{
		}

		public static LocalAdapter Instance
		{
			get
			{
				return instance;
			}
		}
		
		public void EnumerateNetwork()
		{
		}

		private void NetworkMonitorLoop()
		{
		}
	}
}
