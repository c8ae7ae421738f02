namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The command byte of a MarkCEL (MCL) record, as MCLFilter reads and writes these records. The numbers are the file
	/// format's: the other copy of MCLFilter, in 004_CalriNoMarkerLibNET, names the same bytes start 1, laser off 2,
	/// laser on 4, cycle count 16 and skip 32.
	/// </summary>
	internal enum MCLCmdEnum : byte
	{
		MCL_VJUMP = 1,		// start: the absolute first position
		MCL_MJUMP = 2,		// laser off: a jump by a delta
		MCL_VECTOR = 4,		// laser on: a mark by a delta
		MCL_ISO = 16,		// cycle count
		MCL_NW_VECTOR = 32	// skip: a move that writes nothing
	}
}
