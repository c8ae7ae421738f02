using System;
using Microsoft.Win32;


namespace CalriNo.LECCommonLib
{
	/// <summary>
	///  The "registry read" object that RegistryKeyWriter inherits. Errors are not thrown: strRegError gets the message
	///  and is null after success.
	/// </summary>
	public class RegistryKeyReader
	{
		protected string strRegError;

		public RegistryKeyReader ()
		{
			// Empty
		}

		/// <summary>
		/// Reads a string value; an empty string when the key or value cannot be read.
		/// </summary>
		public string GetStringValue (RegistryKey hiveKey, string strSubKey, string strValue)
		{
			object data = GetValue (hiveKey, strSubKey, strValue);
			return data == null ? String.Empty : data.ToString ();
		}

		/// <summary>
		/// Reads a DWORD value; 0 when the key or value cannot be read.
		/// </summary>
		public uint GetDWORDValue (RegistryKey hiveKey, string strSubKey, string strValue)
		{
			object data = GetValue (hiveKey, strSubKey, strValue);
			try
			{
				// A DWORD comes back as an int; its bits are the unsigned value.
				return data == null ? 0 : unchecked ((uint) Convert.ToInt32 (data));
			}
			catch (Exception e)
			{
				strRegError = e.Message;
				return 0;
			}
		}

		private object GetValue (RegistryKey hiveKey, string strSubKey, string strValue)
		{
			RegistryKey lr_subKey = null;
			try
			{
				lr_subKey = hiveKey.OpenSubKey (strSubKey);
				if (lr_subKey == null)
				{
					strRegError = "Cannot open the specified sub-key";
					return null;
				}
				object data = lr_subKey.GetValue (strValue);
				lr_subKey.Close ();
				strRegError = data == null ? "Cannot read the specified value" : null;
				return data;
			}
			catch (Exception e)
			{
				strRegError = e.Message;
				if (lr_subKey != null) lr_subKey.Close ();
				return null;
			}
		}
	}
}
