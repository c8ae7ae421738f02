/*
 * Moves files between this machine and a controller over FTP, and unpacks firmware and licence zip
 * archives. Each FTP operation opens its own connection through Open, which builds the host name
 * from the shared static port and sets the working directory to the location's folder from
 * GetPath; it then performs one action and disconnects before returning. Archive work goes through
 * Extract, which unpacks into a fresh temporary folder. Callers then read version.txt, upload the
 * files, or delete the folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Text;

using CalriNo.BelnoNixLib;
using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Operating system of a controller, read from the platform version it advertises.
    /// </summary>
    public enum DeviceOS
    {
        /// <summary>
        /// Unknown is the first member, so it has value 0 and is the default of an uninitialised
        /// DeviceOS.
        /// </summary>
        Unknown,
        WindowsCE,
        Linux
    }

    /// <summary>
    /// File helpers for the controller's file store, reached by FTP (FtpConnection2). Each
    /// LECFolderLocation is a folder under the device's FTP root (GetPath). The FTP port is the
    /// LECFtpPort application setting, else 21; FtpPort sets it in code.
    /// </summary>
    public class FileManagement
    {
        /// <summary>
        /// Read once, when the class is first used, and shared by every later Open call. A change
        /// to the setting afterwards is only seen if FtpPort is assigned.
        /// </summary>
        private static int ftpPort = ReadFtpPortSetting();

        public static int FtpPort
        {
            get { return ftpPort; }
            set { ftpPort = value; }
        }

        /// <summary>
        /// A missing or empty setting, text such as "abc", or a number beyond int range all end at
        /// the fallback port, because every exception is swallowed.
        /// </summary>
        private static int ReadFtpPortSetting()
        {
            try
            {
                string value = ConfigurationManager.AppSettings["LECFtpPort"];
                if (!string.IsNullOrEmpty(value))
                    return Convert.ToInt32(value);
            }
            catch (Exception)
            {
            }
            return 21;
        }

        /// <summary>
        /// The platform version names the OS ("CE ..." or "Linux ..."); anything else is Unknown.
        /// </summary>
        public static DeviceOS GetOSFromString(string osVersion)
        {
            if (string.IsNullOrEmpty(osVersion))
                return DeviceOS.Unknown;
            // The test is a case-insensitive substring search and Linux is tested first. So "Linux
            // (CE build)" gives Linux, and any other string with "ce" or "windows" anywhere in it
            // gives WindowsCE.
            string lower = osVersion.ToLowerInvariant();
            if (lower.Contains("linux"))
                return DeviceOS.Linux;
            if (lower.Contains("ce") || lower.Contains("windows"))
                return DeviceOS.WindowsCE;
            return DeviceOS.Unknown;
        }

        /// <summary>
        /// The device folder (relative to the FTP root) of a location.
        /// </summary>
        public static string GetPath(LECFolderLocation location)
        {
            // Comparisons run in order, and the first match wins. Paths are relative and use '/',
            // and USB locations sit under "usb".
            if (location == LECFolderLocation.LEC_CFL_CONFIG || location == LECFolderLocation.LECFOLDER_DEVICE) return "config"; // the controller's configuration files (LECControlConfig.xml, lasers, lenses)
            if (location == LECFolderLocation.FlashJob) return "jobs";
            if (location == LECFolderLocation.USBJob) return "usb/jobs";
            if (location == LECFolderLocation.FlashFont) return "fonts";
            if (location == LECFolderLocation.FlashProfile) return "profiles";
            if (location == LECFolderLocation.USBProfile) return "usb/profiles";
            if (location == LECFolderLocation.PERM_STORAGE_LOCATION) return "perm";
            if (location == LECFolderLocation.CAL_STORAGE_LOCATION) return "perm/lens";
            if (location == LECFolderLocation.REF_STORAGE_LOCATION) return "perm/tables";
            if (location == LECFolderLocation.STORE_SCAN_LOCATION) return "perm/laser";
            if (location == LECFolderLocation.STORE_CONTROL_LOCATION) return "perm/control";
            if (location == LECFolderLocation.TEMP_MoAPPS_LOCATION) return "temp";
            if (location == LECFolderLocation.USER_FTP_ROOT_LOCATION) return "usb";
            // LEC_TARGET maps to the empty relative path, which is the FTP root itself.
            if (location == LECFolderLocation.LEC_TARGET) return "";
            if (location == LECFolderLocation.USB_TARGET) return "usb";
            if (location == LECFolderLocation.NET_TARGET) return "share";
            if (location == LECFolderLocation.FlashApp) return "firmware";
            // A location without a mapping uses its enum member name as the folder. For example,
            // LECFolderLocation.Font gives "Font".
            return location.ToString();
        }

        /// <summary>
        /// Extensions of the files kept at a location, with the dot.
        /// </summary>
        public static List<string> GetFileExtensionsByLocation(LECFolderLocation location)
        {
            // Extensions are lowercase with the dot, because the listing filter lowercases file
            // extensions before comparing. An empty list, returned for every other location, means
            // no filter.
            List<string> extensions = new List<string>();
            if (location == LECFolderLocation.FlashJob || location == LECFolderLocation.USBJob)
                extensions.AddRange(new[] { ".wlb", ".job" });   // CalriNo.MarkerLibrary's job library and the jobs MarkerLib.NET saves there
            else if (location == LECFolderLocation.FlashFont || location == LECFolderLocation.Font)
                extensions.Add(".fnt");
            else if (location == LECFolderLocation.FlashProfile || location == LECFolderLocation.USBProfile
                || location == LECFolderLocation.ProfileLibrary)
                extensions.Add(".prb");
            return extensions;
        }

        /// <summary>
        /// Replaces the characters an FTP file name cannot hold with '_'.
        /// </summary>
        public static string ConvertToLegalFTPFileName(string fileName)
        {
            // Null passes through as null. All other characters, including '/' and '\', are kept,
            // so "My Job #2.job" becomes "My_Job__2.job".
            if (fileName == null)
                return null;
            StringBuilder legal = new StringBuilder(fileName.Length);
            foreach (char c in fileName)
            {
                if (c == ' ' || c == '#' || c == '%' || c == '?' || c == '*' || c == '"' || c == '<' || c == '>' || c == '|')
                    legal.Append('_');
                else
                    legal.Append(c);
            }
            return legal.ToString();
        }

        private static FtpConnection2 Open(string localIPAddress, string remoteIPAddress, LECFolderLocation location)
        {
            FtpConnection2 ftp = new FtpConnection2();
            ftp.Hostname = ftpPort == 21 ? remoteIPAddress : remoteIPAddress + ":" + ftpPort;
            if (!string.IsNullOrEmpty(localIPAddress) && localIPAddress != "0.0.0.0")
                ftp.LocalIPAddress = localIPAddress;
            ftp.Connect();
            // WorkDir is set after Connect. The caller owns the returned connection and must call
            // Disconnect.
            ftp.WorkDir = GetPath(location);
            return ftp;
        }

        public static LECResponse CopyFileToDeviceByFTP(DeviceOS os, string localIPAddress, string remoteIPAddress,
            string localFilePath, LECFolderLocation location, bool overwrite)
        {
            // The local file is checked before any connection is made, so a missing file returns
            // FileNotFound without network traffic.
            if (!File.Exists(localFilePath))
                return LECResponse.FileNotFound;

            // Only the file name is sent, made legal. Local folders in the path are dropped.
            string remoteName = ConvertToLegalFTPFileName(Path.GetFileName(localFilePath));
            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, location);
            // GetFileSize gives "" when the file is missing, else its size
            if (!overwrite && ftp.GetFileSize(remoteName) != "")
            {
                ftp.Disconnect();
                return LECResponse.FileAlreadyExists;
            }
            bool ok = ftp.UploadFile(localFilePath, remoteName);
            ftp.Disconnect();
            // Any failed upload is reported as FTPConnectionError.
            return ok ? LECResponse.OK : LECResponse.FTPConnectionError;
        }

        /// <summary>
        /// Copies remoteFile (in remoteSubFolder of the location) to localFolder\localFile.
        /// </summary>
        public static LECResponse CopyFileFromDeviceByFTP(DeviceOS os, string localIPAddress, string remoteIPAddress,
            string remoteFile, string localFile, LECFolderLocation location, string remoteSubFolder,
            string localFolder, bool overwrite)
        {
            // Only the name part of localFile is used. For example, localFile "a\b.job" and
            // localFolder "C:\Out" give "C:\Out\b.job". The overwrite check happens before
            // connecting.
            string localPath = Path.Combine(localFolder, Path.GetFileName(localFile));
            if (!overwrite && File.Exists(localPath))
                return LECResponse.FileAlreadyExists;

            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, location);
            if (!string.IsNullOrEmpty(remoteSubFolder))
                ftp.WorkDir = ftp.WorkDir + "/" + remoteSubFolder;
            bool ok = ftp.DownloadFile(remoteFile, localPath);
            ftp.Disconnect();
            if (!ok)
            {
                // After a failed download, an empty file at the target is removed, while a
                // non-empty partial file stays.
                if (File.Exists(localPath) && new FileInfo(localPath).Length == 0)
                    File.Delete(localPath);
                return LECResponse.FTPConnectionError;
            }
            return LECResponse.OK;
        }

        /// <summary>
        /// Lists the files at a location (in subFolder when given), keeping those with the
        /// location's extensions when it has any.
        /// </summary>
        public static LECResponse GetDeviceFileListByFTP(DeviceOS os, string localIPAddress, string remoteIPAddress,
            LECFolderLocation location, string subFolder, ref List<FileItem> fileList)
        {
            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, location);
            // The list path is built from WorkDir, so a subfolder is listed without changing the
            // working directory.
            string dir = string.IsNullOrEmpty(subFolder) ? ftp.WorkDir : ftp.WorkDir + "/" + subFolder;
            ftp.GetList(dir);
            FileItem[] items = ftp.GetDirectoryListing();
            ftp.Disconnect();

            List<string> extensions = GetFileExtensionsByLocation(location);
            if (items != null)
            {
                foreach (FileItem item in items)
                {
                    if (item.IsDirectory)
                        continue;
                    // The extension is lowercased, so "A.JOB" passes the ".job" filter. Matches
                    // are appended to the caller's list, which is not cleared and must not be
                    // null.
                    if (extensions.Count > 0 && !extensions.Contains(Path.GetExtension(item.FileTitle).ToLowerInvariant()))
                        continue;
                    fileList.Add(item);
                }
            }
            // OK is returned even when the listing gave no items.
            return LECResponse.OK;
        }

        public static LECResponse DeleteDeviceFileByFTP(DeviceOS os, string localIPAddress, string remoteIPAddress,
            string fileName, LECFolderLocation location)
        {
            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, location);
            bool ok = ftp.Delete(fileName);
            ftp.Disconnect();
            // Any failed delete is reported as FileNotFound.
            return ok ? LECResponse.OK : LECResponse.FileNotFound;
        }

        public static LECResponse RenameDeviceFileByFTP(DeviceOS os, string localIPAddress, string remoteIPAddress,
            string currentName, string newName, LECFolderLocation location)
        {
            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, location);
            // Only the new name is made legal. The current name is used exactly as given.
            bool ok = ftp.Rename(currentName, ConvertToLegalFTPFileName(newName));
            ftp.Disconnect();
            return ok ? LECResponse.OK : LECResponse.FileNotFound;
        }

        /// <summary>
        /// Unpacks a firmware archive (zip) into a temporary folder. The versions are read from the
        /// archive's version.txt, lines "application=", "extension=" and "firmware=".
        /// </summary>
        public LECResponse ExtractArchive(DeviceOS os, bool deleteExtractedFiles, string archivePath,
            out string extractedPath, out string applicationVersion, out string extensionVersion, out string firmwareVersion)
        {
            // All three versions start as "", so they are defined on every return, including early
            // ones, and stay "" when version.txt is absent.
            applicationVersion = "";
            extensionVersion = "";
            firmwareVersion = "";
            LECResponse result = Extract(archivePath, out extractedPath);
            if (result != LECResponse.OK)
                return result;

            string versionFile = Path.Combine(extractedPath, "version.txt");
            if (File.Exists(versionFile))
            {
                foreach (string line in File.ReadAllLines(versionFile))
                {
                    // Each line is split at its first '='. The key is trimmed and lowercased and
                    // the value is trimmed, so "Firmware = 2.1" sets firmwareVersion to "2.1".
                    // Lines without '=' and unknown keys are ignored, and a repeated key keeps its
                    // last value.
                    int eq = line.IndexOf('=');
                    if (eq < 0)
                        continue;
                    string key = line.Substring(0, eq).Trim().ToLowerInvariant();
                    string value = line.Substring(eq + 1).Trim();
                    if (key == "application") applicationVersion = value;
                    else if (key == "extension") extensionVersion = value;
                    else if (key == "firmware") firmwareVersion = value;
                }
            }
            if (deleteExtractedFiles)
            {
                Directory.Delete(extractedPath, true);
                // The path is cleared so the caller is not handed a folder that no longer exists.
                extractedPath = "";
            }
            return LECResponse.OK;
        }

        /// <summary>
        /// Pushes the application files of a firmware archive (all but the user settings folder
        /// "config") to the device's firmware folder.
        /// </summary>
        public LECResponse PushApplicationFirmware(DeviceOS os, string firmwarePath, string currentAppVersion,
            string remoteIPAddress, string localIPAddress, bool restartDevice, bool showProgress)
        {
            // Passes complete as false, so files under the archive's top-level config folder are
            // not sent.
            return PushFirmware(firmwarePath, remoteIPAddress, localIPAddress, false);
        }

        public LECResponse PushCompleteFirmware(DeviceOS os, string firmwarePath, string currentAppVersion,
            string remoteIPAddress, string localIPAddress, bool restartDevice, bool showProgress)
        {
            // Passes complete as true, so every file in the archive, including config, is
            // uploaded.
            return PushFirmware(firmwarePath, remoteIPAddress, localIPAddress, true);
        }

        /// <summary>
        /// A licence package is an archive; its files are extracted into a temporary folder.
        /// </summary>
        public LECResponse ExtractLicense(bool deleteExtractedFiles, string licensePath, out string extractedPath)
        {
            // When the archive is not a valid zip, InvalidFile comes back while extractedPath
            // still holds the temporary folder name.
            LECResponse result = Extract(licensePath, out extractedPath);
            if (result == LECResponse.OK && deleteExtractedFiles)
            {
                Directory.Delete(extractedPath, true);
                extractedPath = "";
            }
            return result;
        }

        /// <summary>
        /// Copies the licence files of a package to the device's permanent store.
        /// </summary>
        public LECResponse UpdateLicense(DeviceOS os, string licensePath, string currentAppVersion,
            string remoteIPAddress, string localIPAddress, bool restartDevice)
        {
            string extractedPath;
            LECResponse result = Extract(licensePath, out extractedPath);
            if (result != LECResponse.OK)
                return result;
            // Only top-level files of the extracted folder are uploaded, each to the permanent
            // store with overwrite on. The first failure stops the loop, the folder is deleted
            // either way, and the last result is returned.
            foreach (string file in Directory.GetFiles(extractedPath))
            {
                result = CopyFileToDeviceByFTP(os, localIPAddress, remoteIPAddress, file, LECFolderLocation.PERM_STORAGE_LOCATION, true);
                if (result != LECResponse.OK)
                    break;
            }
            Directory.Delete(extractedPath, true);
            return result;
        }

        /// <summary>
        /// Puts back the licence files the device keeps in its permanent store as "*.lic.bak".
        /// </summary>
        public LECResponse RestoreLicense(DeviceOS os, string currentAppVersion, string remoteIPAddress,
            string localIPAddress, bool restartDevice)
        {
            List<FileItem> files = new List<FileItem>();
            // The permanent store has no extension filter, so every file in it is listed.
            LECResponse result = GetDeviceFileListByFTP(os, localIPAddress, remoteIPAddress, LECFolderLocation.PERM_STORAGE_LOCATION, string.Empty, ref files);
            if (result != LECResponse.OK)
                return result;
            bool found = false;
            foreach (FileItem item in files)
            {
                if (item.FileTitle.EndsWith(".lic.bak", StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                    // Dropping the last four characters removes ".bak". The suffix test ignores
                    // case, so "SITE.LIC.BAK" becomes "SITE.LIC". A failed rename returns at once,
                    // and earlier renames stay done.
                    result = RenameDeviceFileByFTP(os, localIPAddress, remoteIPAddress, item.FileTitle,
                        item.FileTitle.Substring(0, item.FileTitle.Length - 4), LECFolderLocation.PERM_STORAGE_LOCATION);
                    if (result != LECResponse.OK)
                        return result;
                }
            }
            // LICENSE_FILE_NOT_FOUND means no "*.lic.bak" file was present at all.
            return found ? LECResponse.OK : LECResponse.LICENSE_FILE_NOT_FOUND;
        }

        private static LECResponse Extract(string archivePath, out string extractedPath)
        {
            extractedPath = "";
            if (!File.Exists(archivePath))
                return LECResponse.FileNotFound;
            // The folder name is the archive's base name plus "_" and a 32-digit hex GUID, so
            // repeated calls never share a folder. For example, "fw.zip" gives "<temp>\fw_<guid>".
            extractedPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(archivePath) + "_" + Guid.NewGuid().ToString("N"));
            try
            {
                // Only InvalidDataException, which means the file is not a readable zip, is mapped
                // to InvalidFile. Other exceptions, such as access errors, reach the caller.
                ZipFile.ExtractToDirectory(archivePath, extractedPath);
            }
            catch (InvalidDataException)
            {
                return LECResponse.InvalidFile;
            }
            return LECResponse.OK;
        }

        private LECResponse PushFirmware(string firmwarePath, string remoteIPAddress, string localIPAddress, bool complete)
        {
            string extractedPath;
            LECResponse result = Extract(firmwarePath, out extractedPath);
            if (result != LECResponse.OK)
                return result;

            // One connection, in the "firmware" folder, carries every file of the archive.
            FtpConnection2 ftp = Open(localIPAddress, remoteIPAddress, LECFolderLocation.FlashApp);
            foreach (string file in Directory.GetFiles(extractedPath, "*", SearchOption.AllDirectories))
            {
                // The "+ 1" skips the separator after the extraction root, and backslashes become
                // '/'. For example, "<temp folder>\bin\app.exe" becomes "bin/app.exe".
                string relative = file.Substring(extractedPath.Length + 1).Replace('\\', '/');
                // The check ignores case and matches only the top-level config folder. A nested
                // "x/config/" file is still sent.
                if (!complete && relative.StartsWith("config/", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (!ftp.UploadFile(file, relative))
                {
                    result = LECResponse.FTPConnectionError;
                    // The first failed upload stops the push. Files already sent stay on the
                    // device.
                    break;
                }
            }
            // The connection is closed and the temporary folder removed whether the push succeeded
            // or failed.
            ftp.Disconnect();
            Directory.Delete(extractedPath, true);
            return result;
        }
    }
}
