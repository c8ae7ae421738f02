using System;
using Microsoft.Win32;


namespace CalriNo.LECCommonLib
{
	
	// CLASSES /////////////////////////////////////////////////////////////

	
	/// <summary>
	///  This is the "registry edit" object - this inherits the reader object
	///  and adds the registry writing functionality.
	/// </summary>
	public class RegistryKeyWriter : RegistryKeyReader
	{
		// CLASS METHODS FOR REGISTRY /////////

		public RegistryKeyWriter ()
		{
			// Empty
		}

		// PUBLIC METHODS ///////////////////////////////////////////////

		// METHODS /////////////////////////////////////////////////

		public void SetStringValue (RegistryKey hiveKey, string strSubKey, string strValue, string strData)
		{
			// Each setter closes the hiveKey passed in, on success and on failure, so callers must
			// not use it afterwards. Errors are not thrown. strRegError gets the message, and is
			// null after success.
			RegistryKey lr_subKey = null;
			RegistryKey lr_hiveKey = hiveKey;
			
			try
			{
				// Get the sub-key
				lr_subKey = lr_hiveKey.CreateSubKey (strSubKey);
				// CreateSubKey opens the sub-key if it exists and creates it otherwise.
				if (lr_subKey == null)
				{
					strRegError ="Cannot create/open the specified sub-key";
					lr_hiveKey.Close ();
					return;
				}
                
				// Set the key value
				lr_subKey.SetValue (strValue, strData);
								
				// Close the keys
				lr_subKey.Close ();
				// Nulling after Close keeps the catch block from closing the same key twice.
				lr_subKey = null;
				lr_hiveKey.Close ();
				lr_hiveKey = null;
			}
			catch (Exception e)
			{
				strRegError = e.Message;
				if (lr_subKey != null) lr_subKey.Close ();
				if (lr_hiveKey!= null) lr_hiveKey.Close ();
				return;
			}
            
			// Clear the module-level error
			strRegError = null;
		}



		// METHODS /////////////////////////////////////////////////
		public void SetDWORDValue (RegistryKey hiveKey, string strSubKey, string strValue, int dwData)
		{
			// An int passed to SetValue is stored as a DWORD.
			RegistryKey lr_subKey = null;
			RegistryKey lr_hiveKey = hiveKey;
			
			try
			{
				// Get the sub-key
				lr_subKey = lr_hiveKey.CreateSubKey (strSubKey);
				if (lr_subKey == null)
				{
					strRegError ="Cannot create/open the specified sub-key";
					lr_hiveKey.Close ();
					return;
				}
                
				// Set the key value
				lr_subKey.SetValue (strValue, dwData);
								
				// Close the keys
				lr_subKey.Close ();
				lr_subKey = null;
				lr_hiveKey.Close ();
				lr_hiveKey = null;
			}
			catch (Exception e)
			{
				strRegError = e.Message;
				if (lr_subKey != null) lr_subKey.Close ();
				if (lr_hiveKey!= null) lr_hiveKey.Close ();
				return;
			}
            
			// Clear the module-level error
			strRegError = null;
		}

		// METHODS /////////////////////////////////////////////////
		public void SetBinaryValue (RegistryKey hiveKey, string strSubKey, string strValue, byte[] nnData)
		{
			// A byte array passed to SetValue is stored as binary data.
			RegistryKey lr_subKey = null;
			RegistryKey lr_hiveKey = hiveKey;
			
			try
			{
				// Get the sub-key
				lr_subKey = lr_hiveKey.CreateSubKey (strSubKey);
				if (lr_subKey == null)
				{
					strRegError ="Cannot create/open the specified sub-key";
					lr_hiveKey.Close ();
					return;
				}
                
				// Set the key value
				lr_subKey.SetValue (strValue, nnData);
								
				// Close the keys
				lr_subKey.Close ();
				lr_subKey = null;
				lr_hiveKey.Close ();
				lr_hiveKey = null;
			}
			catch (Exception e)
			{
				strRegError = e.Message;
				if (lr_subKey != null) lr_subKey.Close ();
				if (lr_hiveKey!= null) lr_hiveKey.Close ();
				return;
			}
            
			// Clear the module-level error
			strRegError = null;
		}
	}
}
