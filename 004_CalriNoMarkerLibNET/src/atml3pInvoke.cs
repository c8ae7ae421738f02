/*
 * Imports a graphic file through the native atml3.dll in two calls. WLImport takes the file name
 * and type, reports whether the import was incomplete and how many vector bytes it produced, and
 * GetImportedVectorBytes then copies that many bytes into a managed buffer.
 */
using System.Runtime.InteropServices;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	internal static class atml3pInvoke
    {
        #region declarations

        /// <summary>
        /// Stops at the first non-OK status, and a zero size is reported as COMMAND_FAILED with
        /// vectorBytes left null. The buffer is sized from the first call and filled by the second,
        /// so the calls must stay in this order.
        /// </summary>
        internal static LECResponse ImportGraphic(string fileName, ObjectID fileType, ref bool incompleteImport, ref byte[] vectorBytes)
        {
            int vecSize = 0;

            vectorBytes = null;
            LECResponse ret = (LECResponse)WLImport(fileName, fileType, ref incompleteImport, ref vecSize);

            if (ret != LECResponse.OK)
                return ret;

            if (vecSize == 0)
                return LECResponse.COMMAND_FAILED;

            vectorBytes = new byte[vecSize];
            return (LECResponse)GetImportedVectorBytes(vectorBytes, vecSize);
        }

        private const string dllName = "atml3.dll";
		
		[DllImport(dllName, EntryPoint = "atml_WLImport", SetLastError = true)]
		[ return: MarshalAs(UnmanagedType.I4)]
		private static extern int WLImport( [ MarshalAs(UnmanagedType.LPWStr)] string AFileName,
										   [MarshalAs(UnmanagedType.I4)] ObjectID AFileType, 
											ref bool AIncomplete, 
											[MarshalAs(UnmanagedType.I4)]ref int AByteSize);

        [DllImport(dllName, EntryPoint = "atml_GetImportedVectorBytes", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int GetImportedVectorBytes(byte[] ABytes, 
                                                       [ MarshalAs(UnmanagedType.I4) ]int AByteSize);

        #endregion
	}	
}
