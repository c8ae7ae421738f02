/*
 * Holds one network adapter's name, description, interface index, DHCP and APIPA flags, IP address
 * and netmask as public fields.
 */
using System.Net;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for Adapter.
	/// </summary>
	public sealed class LECAdapterInfo
	{
		public string adaptername;
		public string adapterdescription;
		public int ifindex;
		public bool dhcpenabled;
		public bool apipaactive;
		public IPAddress ipaddress;
		public IPAddress netmask;

		public LECAdapterInfo()
		{
		}
		
	}
}
