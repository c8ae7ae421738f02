namespace LecComLibNet.Serialization
{
	/// <summary>
	/// An older name of CalriNo.MarkerLib.NET.LECLibrary, which LensConfig still reads its unit
	/// strings through. It holds nothing of its own: each member is LECLibrary's.
	/// </summary>
	internal static class LECLibrary
	{
		internal static string DisplayUnitsString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayUnitsString; } }
		internal static string DisplayDegreesString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayDegreesString; } }
		internal static string DisplayKFactorString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayKFactorString; } }
		internal static string DisplayStretchString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayStretchString; } }
		internal static string DisplayPercentString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayPercentString; } }
		internal static string DisplaySpeedString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplaySpeedString; } }
		internal static string DisplayMicrosecondsString { get { return CalriNo.MarkerLib.NET.LECLibrary.DisplayMicrosecondsString; } }
	}
}
