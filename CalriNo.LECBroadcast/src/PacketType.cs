using CalriNo.LECCommonLib;

namespace CalriNo.LECBroadcast
{
	/// <summary>
	/// Opcode of an advertisement packet (ServerAdPacket.Opcode): which record its data holds.
	/// The values are the stream data ids of those records.
	/// </summary>
	public enum PacketType
	{
		SYS_INFO_DATA_PACKET	= StreamDataID.di_SysInfoData,
		STAT_INFO_DATA_PACKET	= StreamDataID.di_StatInfoData,
	}

	/// <summary>
	/// Sections of a broadcast list entry, as passed for the data type of a look-up.
	/// </summary>
	public enum EnumBroadcastItems
	{
		SectionSysInfo	= PacketType.SYS_INFO_DATA_PACKET,
	}
}
