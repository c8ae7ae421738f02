/*
 * Rewrites a line-based language file as a Unicode .txt file in the same folder. Each line becomes
 * "index=text", counted from zero. Returns 1 when the source is missing and 0 once written.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace CalriNo.WinLase
{
	internal sealed class translationhelper
	{
    /// <summary>
    /// Internal utility function to convert Borland language files to Unicode files.
    /// </summary>
    /// <param name="fileName">File to convert.</param>
    /// <returns>0 if successful.</returns>
    internal static int ConvertBorlandLanguageFile(string fileName)
		{
      if(File.Exists(fileName) == false)
        return(1);

      StreamReader sr = new StreamReader(fileName, true);
      string sLine = "";
      List<string> strings = new List<string>();
      while(sLine != null) 
      {
        sLine = sr.ReadLine();
        if(sLine != null)
        {
          // Empty lines become "?" so every index keeps a value; for example, lines "A", "" and
          // "B" give "0=A", "1=?" and "2=B".
          if(sLine == "")
            strings.Add("?");
          else
            strings.Add(sLine);
        }
      }
      sr.Close();

      String path = Path.GetDirectoryName(fileName);
      String newFile = Path.GetFileNameWithoutExtension(fileName) + ".txt";
      StreamWriter sw = new StreamWriter(Path.Combine(path, newFile), false, Encoding.Unicode);
      for (int i=0; i< strings.Count; i++)
      {
        sw.WriteLine(i.ToString() + "=" + strings[i]);
      }
      sw.Close();
      return(0);
    }
	}
}
