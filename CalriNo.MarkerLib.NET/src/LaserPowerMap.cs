namespace CalriNo.LECDefinitions
{
	/// <summary>
	/// The laser power map of a laser configuration: which port carries the laser power data and
	/// what the first analog output (TOUT1) gives. LaserConfig keeps the map as an int. The numbers are the map's: the
	/// other copy of LaserConfig, in 004_CalriNoMarkerLibNET, names 0 PORTC=LSRPWR/Analog-1=LSRPWR, 1 PORTC=LSRPWR/
	/// Analog-1=FPK, 2 PORTC=FPK/Analog-1=LSRPWR, 3 PORTC=FPK/Analog-1=FPK, and MarkParameters
	/// tells the TOUT2 maps by "map > 1".
	/// </summary>
	public enum LaserPowerMap
	{
		MapTOUT1LaserPowermode = 0,
		MapTOUT1LaserCurrent = 1,
		MapTOUT2LaserPowermode = 2,
		MapTOUT2LaserCurrent = 3
	}
}
