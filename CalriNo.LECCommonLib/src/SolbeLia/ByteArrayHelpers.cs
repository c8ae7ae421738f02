using System;

namespace CalriNo.SolbeLia
{
	/// <summary>
	/// Byte sizes of the fields that the packet readers (AtOffsetsReader, ControlConfigData) step over.
	/// </summary>
	public static class ByteArrayHelpers
	{
		public const int kiSizeOfUInt32 = sizeof(UInt32);
		public const int kiSizeOfInt16 = sizeof(Int16);
		public const int kiSizeOfUInt16 = sizeof(UInt16);
	}
}
