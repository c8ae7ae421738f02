using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;

namespace CalriNo.LECCommonLib
{
	#region IniFile
	/**
	* Class to read and write config file.
	*/
	[ComVisible(false), 
	 System.Security.SuppressUnmanagedCodeSecurity]
	public class IniFile 
	{
		/// <summary>
		/// Every read and write goes to this one path. The Win32 profile calls look for a bare file
		/// name in the Windows directory.
		/// </summary>
		private string m_strIniFile;

		/// <summary>
		/// To write to a private profile string
		/// </summary>
		/// <param name="Section">Section to write to</param>
		/// <param name="Key">Key to write to</param>
		/// <param name="Value">Value to be written</param>
		/// <param name="FilePath">.ini file path</param>
		/// <returns>long value</returns>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError=true)]
		public static extern long WritePrivateProfileString(string Section,
			string Key, string Value ,string FilePath);

		/// <summary>
		/// To read the key value from config file for the Int type.
		/// </summary>
		/// <param name="Section">Section to write to</param>
		/// <param name="Key">Key to write to</param>
		/// <param name="Default">Default Key value</param>
		/// <param name="FilePath">.ini file path</param>
		/// <returns>int value</returns>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int GetPrivateProfileInt(string Section, string 
			Key, int Default, string FilePath);

		/// <summary>
		/// To read the key value from config file for the string type.
		/// </summary>
		/// <param name="Section">Section to read from</param>
		/// <param name="Key">Key to read</param>
		/// <param name="Default">Default Key value</param>
		/// <param name="retVal">retVal value</param>
		/// <param name="Size">Length of the retVal array</param>
		/// <param name="FilePath">.ini file path</param>
		/// <returns>String value</returns>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int GetPrivateProfileString(string Section, string 
			Key, string Default, StringBuilder retVal, int Size, string FilePath);

		/// <summary>
		/// Retrieves the keys in the section
		/// </summary>
		/// <param name="Section">Section name</param>
		/// <param name="retVal">Return value</param>
		/// <param name="Size">Length of the retVal byte array</param>
		/// <param name="FilePath">.ini file path</param>
		/// <returns>0 if failed</returns>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int GetPrivateProfileSection(string 
			Section, byte [] retVal,int Size, string FilePath);

		/// <summary>
		/// Sets an entire section.
		/// </summary>
		/// <param name="Section">Section name.</param>
		/// <param name="retVal">Byte array with keys/values delimited with 0.</param>
		/// <param name="FilePath">Full path of ini file.</param>
		/// <returns>0 if the function fails.</returns>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int WritePrivateProfileSection(
			string Section, byte [] retVal,
			string FilePath);

		/// <summary>
		/// Constructor to initialize the params for reading and writing.
		/// </summary>
		/// <param name="IniFile">Name of the config .ini file</param>
		public IniFile(string IniFile)  
		{
			m_strIniFile = IniFile;
		}

		/// <summary>
		/// To read a particular key value from the config file for string values.
		/// </summary>
		/// <param name="Section">Section to be read from</param>
		/// <param name="Key">Key to be read from the specified section</param>
		/// <param name="Default">Default value for the key</param>
		/// <returns>retVal for success or Default for failure</returns>
		public string ReadString(string Section, string Key, string Default) 
		{
			// The buffer holds 255 characters including the terminator, so longer values come back
			// cut short. A missing key yields Default.
			StringBuilder retVal = new StringBuilder(255);
			GetPrivateProfileString(Section, Key, Default, retVal, 255, m_strIniFile);
			return retVal.ToString();
		}
     
		/// <summary>
		/// To read a particular key value from the config file for Int values.
		/// </summary>
		/// <param name="Section">Section to be read from</param>
		/// <param name="Key">Key to be read from the specified section</param>
		/// <param name="Default">Default value for the key</param>
		/// <returns>retVal for success or Default for failure</returns>
		public int ReadInt(string Section, string Key, int Default) 
		{
			// A missing key yields Default.
			return GetPrivateProfileInt(Section, Key, Default, m_strIniFile);
		}

		/// <summary>
		/// To write a particular value to the specified key in the specified section
		/// </summary>
		/// <param name="Section">Section to be written to</param>
		/// <param name="Key">Key to be written to</param>
		/// <param name="Value">Value to be written for the Key</param>
		public void WriteString(string Section, string Key, string Value) 
		{
			WritePrivateProfileString(Section, Key, Value, m_strIniFile);
		}

		/// <summary>
		/// To write a particular value to the specified key in the specified section
		/// </summary>
		/// <param name="Section">Section to be written to</param>
		/// <param name="Key">Key to be written to</param>
		/// <param name="Value">Value to be written for the Key</param>
		public void WriteInt(string Section, string Key, int Value) 
		{
			// The int is stored as its decimal text.
			WritePrivateProfileString(Section, Key, Value.ToString(), m_strIniFile);
		}

		/// <summary>
		/// Reads all the keys in a section, and returns with a string array.
		/// </summary>
		/// <param name="Section">Section to be read from</param>
		/// <returns>String array of strings.</returns>
		public StringCollection ReadSection(string Section) 
		{
			// Returns an empty collection when the section is missing or empty, because the call
			// then returns 0.
			StringCollection RetVal = new StringCollection();
			// The call fills "key=value" strings, each ended by a zero character, with one extra
			// zero after the last.
			byte[] buffer = new byte[32768];
			int bufLen = 0;
			bufLen = GetPrivateProfileSection(Section, buffer, 
				buffer.Length / 2, m_strIniFile);
			if(bufLen > 0)
			{
				StringBuilder parBuf = new StringBuilder();

				bool loopFlag = false;
				int charCounter = 0;
				// CharSet.Auto makes the call write UTF-16. The loop therefore steps two bytes per
				// character and keeps only the low byte.
				while (!loopFlag)
				{
					if(buffer[charCounter] != 0)
					{
						parBuf.Append((char)buffer[charCounter]);
					}
					else
					{
						// A zero right after a zero marks the end of the list.
						if(parBuf.Length > 0)
						{
							RetVal.Add(parBuf.ToString());
							parBuf = new StringBuilder();
						}
						else
						{
							loopFlag = true;
						}
					}
					charCounter+=2;
				}
			}
			return(RetVal);
		}
		/// <summary>
		/// Writes out the contents of this array to the specified section.
		/// </summary>
		/// <param name="Section">Section to write data to.</param>
		/// <param name="Collect">String array containing the section data.</param>
		public void WriteSection(string Section , StringCollection Collect) 
		{
			// calculate size of the total array.
			int bytelen = 1;
			// Counts characters: each string plus its zero separator, plus the final zero, then
			// doubles the total for UTF-16. {"a=1","b=2"} gives 1+4+4 = 9 characters, 18 bytes.
			foreach(string s in Collect)
			{
				bytelen += s.Length + 1;
			}

			// assign to buffer:
			byte[] buffer = new byte[bytelen*2];
			// Afterwards the old section is deleted by passing a null key, so keys not in Collect
			// are gone. Then the new block is written.
			int count = 0;
			foreach(string s in Collect)
			{
				byte[] tempBuff = new UnicodeEncoding().GetBytes(s);
				Array.Copy(tempBuff , 0 , buffer , count , tempBuff.Length);
				// The extra 2 bytes leave a zero character between strings. The spare count from
				// bytelen supplies the closing zero.
				count = count + tempBuff.Length + 2;
			}
			
			// delete old section
			WritePrivateProfileString(Section, null, null , m_strIniFile);

			// write new.
			WritePrivateProfileSection(Section , buffer , m_strIniFile);
		}
	}
	#endregion
}
