using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The opcodes of a polyline's points in an outline list, as LECRoundedRect writes
	/// them. They are the engine's polyline opcodes: the other copy
	/// of LECRoundedRect in 004_CalriNoMarkerLibNET writes the same outline with 4 (first side), 5 (arc points) and
	/// 6 (closing point).
	/// </summary>
	internal enum LECPolyseg
	{
		Left = WinLaseOpcodes.Pola_Abs,
		Arc = WinLaseOpcodes.Polb_Abs,
		Right = WinLaseOpcodes.Polc_Abs
	}
}
