using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The file types the graphics import (atml3's WLImport) is asked for by EX2Filter. The Excellon 2 drill import is the
	/// ObjectID of that file type.
	/// </summary>
	internal enum ImportGraphicOptions
	{
		mgoIGOEx2 = ObjectID.tExcellon2
	}
}
