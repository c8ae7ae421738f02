/*
 * An internal value type holding three 16-bit fields: command, x and y.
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
