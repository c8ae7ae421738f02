using System;

using System.Runtime.InteropServices;	// Required for PInvoke

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	internal static class atml3pInvoke
	{
		private const string dllName = "atml3.dll";
		private const int WL_OK = 0;

		[DllImport(dllName, EntryPoint = "atml_WLImport", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I4)]
		private static extern int WLImport(
			[MarshalAs(UnmanagedType.LPWStr)]string AFileName,
			[MarshalAs(UnmanagedType.I4)]ObjectID AFileType,
			ref bool AIncomplete,
			[MarshalAs(UnmanagedType.I4)]ref int AByteSize);

		[DllImport(dllName, EntryPoint = "atml_GetImportedVectorBytes", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I4)]
		private static extern int GetImportedVectorBytes(byte[] ABytes, [MarshalAs(UnmanagedType.I4)]int AByteSize);

		/// <summary>
		/// Imports the specified file and returns the graphics converted to vector bytes that can be passed into SetVisualData2().
		/// If incompleteImport returns as True, you should show a message box warning the user and allow them to decide whether
		/// to import the partial results or not.
		/// </summary>
		/// <param name="fileName">Full path of file to import (can be relative to working directory).</param>
		/// <param name="fileType">Type of file being imported.</param>
		/// <param name="incompleteImport">True if some of the graphics did not import.</param>
		/// <param name="vectorBytes">Bytes containing vectors for the visual data.</param>
		/// <returns>An LECResponse code.</returns>
		internal static LECResponse ImportGraphic(string fileName, ObjectID fileType, ref bool incompleteImport, ref byte[] vectorBytes)
		{
			int byteSize = 0;
			vectorBytes = null;

			// The native import is two calls: this one reports the byte count and whether the
			// import was incomplete, and the next one copies the bytes out.
			int ret = WLImport(fileName, fileType, ref incompleteImport, ref byteSize);

			// A nonzero native code is cast directly to LECResponse and vectorBytes stays null.
			if (ret != WL_OK)
				return (LECResponse)ret;

			// A successful import with no bytes is reported as no job geometry, so callers never
			// get an empty array.
			if (byteSize == 0)
				return LECResponse.er_NoJobGeometry;

			vectorBytes = new byte[byteSize];

			// The buffer length passed here must match the size reported by WLImport.
			ret = GetImportedVectorBytes(vectorBytes, byteSize);

			return (LECResponse)ret;
		}
	}
}
