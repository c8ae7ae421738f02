using MarkLib;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark
	{
		#region Marking Prop Calculation
		#endregion
	}
}
