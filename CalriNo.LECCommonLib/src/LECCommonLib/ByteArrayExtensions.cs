using System;
using System.Text;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// The buffer.ValueLength(start, length, encoding) form SysInfoReader calls: the same as
	/// ArrayEx.ValueLength, called as an extension of the buffer.
	/// </summary>
	public static class ByteArrayExtensions
	{
		public static int ValueLength(this byte[] pbCmp, int piCmpStart, int piLength, Encoding poType)
		{
			return ArrayEx.ValueLength(pbCmp, piCmpStart, piLength, poType);
		}
	}
}
