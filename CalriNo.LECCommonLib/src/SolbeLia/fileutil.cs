/*
 * Static helpers for file-system names and operations. They clean candidate names by replacing
 * characters the platform forbids, and find a free name by adding " (n)" suffixes. They also copy
 * and delete files and directory trees, and the copy and delete helpers that take errorMessage
 * report failure as a false return plus that message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CalriNo.SolbeLia
{
  public static class fileutil
  {
      /// <summary>
      /// Each forbidden character becomes '_' before trimming, so "a|b " comes out as "a_b" on
      /// Windows.
      /// </summary>
      public static string ConvertToLegalFileName(string candidate)
      {
          char[] InvalidChars = Path.GetInvalidFileNameChars();
          foreach (char ch in InvalidChars)
              candidate = candidate.Replace(ch, '_');

          return candidate.Trim();
      }

      /// <summary>
      /// Spaces and dots are also replaced, so "my file.txt" becomes "my_file_txt" and the
      /// extension is merged into the name.
      /// </summary>
      public static string ConvertToLegalFTPName(string nameToCheck)
      {
          char[] InvalidChars = Path.GetInvalidFileNameChars();
          foreach (char ch in InvalidChars)
              nameToCheck = nameToCheck.Replace(ch, '_');

          nameToCheck = nameToCheck.Replace(" ", "_");
          nameToCheck = nameToCheck.Replace(".", "_");

          return nameToCheck.Trim(); ;
      }

    /// <summary>
    /// GetInvalidPathChars does not include the separators, so "a/b" keeps its nesting.
    /// </summary>
    public static string ConvertToLegalDirectoryName(string candidate)
    {
        char[] InvalidChars = Path.GetInvalidPathChars();
        foreach (char ch in InvalidChars)
            candidate = candidate.Replace(ch, '_');

        return candidate.Trim();
    }
    /// <summary>
    /// The first probe is the bare name, and numbering then starts at 2. The extension needs its
    /// own dot. For example, if Report.txt and Report (2).txt exist, the result is "Report
    /// (3).txt".
    /// </summary>
    public static string GetNextAvailableFileName(string proposedName, string extension)
    {
        int nameVersion = 1;

        string basename = proposedName;
        while (File.Exists(basename + extension))
        {
            basename = proposedName + " (" + ++nameVersion + ")";
        }

        return (basename + extension);
    }

    public static string GetNextAvailableFileName(List<string> existingNames, string proposedName, string extension)
    {
        int nameVersion = 1;

        string basename = proposedName;
        // List Contains compares case-sensitively, so "A.txt" does not block "a.txt".
        while (existingNames.Contains(basename + extension))
        {
            basename = proposedName + " (" + ++nameVersion + ")";
        }

        return (basename + extension);
    }

    public static string GetNextAvailableFolderName(string proposedName)
    {
        int nameVersion = 1;

        string basename = proposedName;
        while (Directory.Exists(basename))
        {
            basename = proposedName + " (" + ++nameVersion + ")";
        }

        return (basename);
    }
    /// <summary>
    /// Only an exact, case-sensitive ".job" extension is left alone. Otherwise the old extension is
    /// folded into the name, so "apps\calc.exe" becomes "apps\calc_exe.job".
    /// </summary>
    public static string ConvertLegacyJobName(string existingFileName)
    {
        string extension = Path.GetExtension(existingFileName);

        if(extension.Equals(".job"))
            return(existingFileName);

        string name = Path.GetFileNameWithoutExtension(existingFileName);
        string originalExtension = Path.GetExtension(existingFileName);
        originalExtension = originalExtension.Replace(".", "");

        string directoryname = Path.GetDirectoryName(existingFileName);
        string newAppname = name + "_" + originalExtension + ".job";

        return (Path.Combine(directoryname, newAppname));
    }

    public static bool CopyFile(string sourceFileName, string destFileName, bool overwrite, out string errorMessage)
    {
        errorMessage = string.Empty;

        try
        {
            File.Copy(sourceFileName, destFileName, overwrite);
            return(true);
        }
        catch (Exception ex)
        {
            errorMessage = ex.Message;
            return(false);
        }
    }

    public static void CopyDirectory(string sourceDirectory, string targetDirectory)
    {
        DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
        DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

        CopyAll(diSource, diTarget);
    }

    /// <summary>
    /// Existing target files are overwritten. CreateDirectory is a no-op if the target already
    /// exists.
    /// </summary>
    static void CopyAll(DirectoryInfo source, DirectoryInfo target)
    {
        Directory.CreateDirectory(target.FullName);

        // Copy each file into the new directory.
        foreach (FileInfo fi in source.GetFiles())
        {
            fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
        }

        // Copy each subdirectory using recursion.
        foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
        {
            DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
            CopyAll(diSourceSubDir, nextTargetSubDir);
        }
    }

    public static bool DirectoryIsEmpty(string directory)
    {
        // A directory with only empty subfolders counts as not empty. A missing directory makes
        // this throw.
        if ((Directory.GetDirectories(directory).Length == 0) && (Directory.GetFiles(directory, "*", SearchOption.AllDirectories).Length == 0))
            return (true);
        else
            return(false);
    }

    public static bool DeleteDirectory(string directory, out string errorMessage)
    {
        errorMessage = string.Empty;
        try
        {
            // Passing true deletes all contents recursively.
            Directory.Delete(directory, true);
            return(true);
        }
        catch(Exception ex)
        {
            errorMessage = ex.Message;
            return(false);
        }
    }
  }
}
