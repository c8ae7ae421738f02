/*
 * A point with 16-bit signed X and Y coordinates and a 16-bit command value.
 */
namespace CalriNo.MarkerLib.NET
{
	internal struct VectorPoint
	{
		internal short command;
		internal short x;
		internal short y;
	}
}
