using System.Windows.Forms;
using CalriNo.LECDefinitions;
using MarkLib;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark
	{
		#region Classes


		#endregion
	}
}
