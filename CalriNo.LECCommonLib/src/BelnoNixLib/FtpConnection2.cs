using System;
using System.Linq;
using System.Text;

using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;



namespace CalriNo.BelnoNixLib
{
    /// <summary>
    /// Wraps one-shot FtpWebRequest calls to a device, with remote paths kept relative to the login
    /// directory and prefixed with WorkDir. Not thread-safe: all requests share the ftpRequest,
    /// ftpResponse and ftpStream fields and the WorkDir state.
    /// </summary>
    internal class FtpConnection2
    {
        private string host = null;
        /// <summary>
        /// Login name sent with every request. It is copied from logonName by Connect.
        /// </summary>
        private string user = null;
        /// <summary>
        /// Login password sent with every request. It is copied from logonPass by Connect.
        /// </summary>
        private string pass = null;
        /// <summary>
        /// The request most recently built by any method. Most methods set it back to null on their
        /// normal path.
        /// </summary>
        private FtpWebRequest ftpRequest = null;
        /// <summary>
        /// Response of the most recent operation. Each call replaces it, and the method that opened
        /// it closes it on its normal path.
        /// </summary>
        private FtpWebResponse ftpResponse = null;
        /// <summary>
        /// Stream of the most recent transfer or listing. Because every method shares it, Delete,
        /// Rename and CreateDirectory close whatever is left in it after their own reply.
        /// </summary>
        private Stream ftpStream = null;
        /// <summary>
        /// Set by Connect and cleared by Disconnect. No request method reads it.
        /// </summary>
        private bool isNowConnected = false;
        /// <summary>
        /// Chunk size in bytes for each read and write during file transfers.
        /// </summary>
        private int bufferSize = 2048;
        /// <summary>
        /// Filled by GetList and holds exactly remoteFileCount entries.
        /// </summary>
        private FileItem[] remoteFiles;
        /// <summary>
        /// Number of entries parsed by the last GetList. It is reset to 0 when GetList starts and
        /// goes up by one for each parsed line.
        /// </summary>
        private int remoteFileCount;
        /// <summary>
        /// Login name that Connect copies into user.
        /// </summary>
        private string logonName = "anonymous";
        /// <summary>
        /// Password that Connect copies into pass.
        /// </summary>
        private string logonPass = "user@";
        /// <summary>
        /// Empty until LocalIPAddress is set. After that it is only logged; the bind itself uses
        /// LocalIPEndPoint.
        /// </summary>
        private string localIPAddress = "";
        /// <summary>
        /// Host part, a DNS name or an IP address, from which Connect builds host.
        /// </summary>
        private string remoteAddress = "";
        private System.Text.ASCIIEncoding ASCII = new System.Text.ASCIIEncoding();
        /// <summary>
        /// Current remote folder relative to the login directory, with "/" between levels. When it
        /// is empty, names are used as given; otherwise it is joined in front of each name with
        /// "/".
        /// </summary>
        private string remoteDirectory = "";
        /// <summary>
        /// Null until LocalIPAddress is set, and BindIPAddress reads null as "no preferred
        /// interface".
        /// </summary>
        private IPEndPoint LocalIPEndPoint = null;

        /// <summary>
        /// Changes only remoteAddress. Requests keep the old host until Connect runs.
        /// </summary>
        public string Hostname
        {
            get { return remoteAddress;}
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                remoteAddress = value;
            }
        }

        public string LocalIPAddress
        {
            get { return localIPAddress; }
            // The string is stored before parsing, so an invalid address throws FormatException
            // while LocalIPEndPoint keeps its previous value.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                localIPAddress = value;
                // Port 0 lets the system pick a free local port for each connection, while the
                // address pins the interface.
                LocalIPEndPoint = new IPEndPoint(IPAddress.Parse(localIPAddress), 0);
            }
        }

        /// <summary>
        /// Changes only logonName. Connect copies it into user.
        /// </summary>
        public string Username
        {
            get { return logonName; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                logonName = value;
            }
        }

        /// <summary>
        /// Changes only logonPass. Connect copies it into pass.
        /// </summary>
        public string Password
        {
            get { return logonPass; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                logonPass = value;
            }
        }

        /// <summary>
        /// Setting this replaces the whole path without ChangeWorkDir's joining. GetList also
        /// overwrites it with the listed directory.
        /// </summary>
        public string WorkDir
        {
            get { return remoteDirectory; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                remoteDirectory = value;
            }
        }

        /// <summary>
        /// Reports only the Connect and Disconnect calls, not whether the server can be reached.
        /// </summary>
        public bool IsConnected
        {
            get { return isNowConnected; }
        }

        // host made be either a DNS name or an IP address.
//===================================================================
        public FtpConnection2(string hostIP, string userName, string password)
        {
            host = "ftp://" + hostIP;
            user = userName;
            pass = password;
            // Connect builds host, user and pass again from these.
            remoteAddress = hostIP;
            logonName = userName;
            logonPass = password;
        }
//===================================================================
        
//===================================================================
        public FtpConnection2()
        {
            // remoteAddress, logonName and logonPass keep their field defaults here. Connect
            // overwrites all three values assigned in this constructor, so Hostname is set before
            // Connect.
            host = "192.168.1.1";
            user = "anonymous";
            pass = "";
        }
//===================================================================
        
//===================================================================
        public void Connect()
        {
            // No network traffic happens here. The first request opens the control connection.
            host = "ftp://" + remoteAddress;
            user = logonName;
            pass = logonPass;
            isNowConnected = true;
        }
//===================================================================
//===================================================================
        public void Disconnect()
        {
            // Only clears the flag; no request, stream or pooled connection is closed here.
            isNowConnected = false;
        }
//===================================================================
//===================================================================
        public bool DownloadFile(string remoteFile, string localFile)
        {
            // Downloads remoteFile, taken relative to WorkDir, into localFile. It returns false
            // when the request, the stream or the first read fails, and it also returns false
            // after a WebException while copying; in that case everything is closed first.
            bool returnCode = true;
            FileStream fs = null;
            byte[] byteBuffer = null;
            int bytesRead = 0;

            // For example WorkDir "cfg" and remoteFile "a.txt" give the URI host + "/cfg/a.txt";
            // with an empty WorkDir it is host + "/a.txt".
            if ("" != remoteDirectory)
            {
                remoteFile = remoteDirectory + "/" + remoteFile;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DownloadFile (" + remoteFile + ") from " + host);

            ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + remoteFile);
            ftpRequest.Credentials =
              new NetworkCredential(user, pass, "");
            ftpRequest.UseBinary = true;
            ftpRequest.UsePassive = true;
            // KeepAlive lets later requests to the same host reuse the logged-in control
            // connection.
            ftpRequest.KeepAlive = true;
            // Setting the delegate on the ServicePoint affects every request that shares that
            // ServicePoint, not only this one.
            ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
            ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            // An empty proxy makes the request go directly to the device instead of through any
            // system-configured proxy.
            ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();

            try
            {
                // GetResponse logs in and sends the retrieve command. Every exception type is
                // caught, so resolution, login and missing-file errors all return false here.
                ftpResponse =
                  (FtpWebResponse)ftpRequest.GetResponse();
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadFile (" + remoteFile + ") GetResponse() exception: " + Ex.ToString());
                return false;
            }
            try
            {
                ftpStream = ftpResponse.GetResponseStream();
            }
            catch (WebException e)
            {
                // e.Response is null when no FTP reply arrived, so e.Message is logged instead of
                // a status line.
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadFile (" + remoteFile + ") GetResponseStream() exception: " + str);
                ftpResponse.Close();
                return false;
            }
            try
            {
                // FileMode.Create truncates an existing local file, so a failed download can leave
                // it partial or empty.
                fs = new FileStream(localFile, FileMode.Create);
                byteBuffer = new byte[bufferSize];
                // The first read is separate so that a failure before any data arrives closes the
                // file, stream and response and returns false.
                bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadFile (" + remoteFile + ") ftpStream.Read() exception: " + str);
                fs.Close();
                ftpStream.Close();
                ftpResponse.Close();
                return false;
            }
            try
            {
                // Read returns 0 at the end of the stream, which ends the copy. An empty remote
                // file therefore leaves an empty local file and returns true.
                while (bytesRead > 0)
                {
                    fs.Write(byteBuffer, 0, bytesRead);
                    bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);
                }
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadFile (" + remoteFile + ") exception: " + str);
                returnCode = false;
            }
            // Runs both after a full copy and after a WebException in the loop, so returnCode
            // tells the two apart.
            fs.Close();
            ftpStream.Close();
            ftpResponse.Close();
            ftpRequest = null;

            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DownloadFile Complete(" + remoteFile + ") from " + host);
            return returnCode;
        }
//===================================================================
//===================================================================
        public bool UploadFile(string localFile, string remoteFile)
        {
            // Sends localFile to remoteFile under WorkDir. It returns false if the request stream
            // or the local file cannot be opened, or if a write fails with a WebException.
            bool returnCode = true;
            FileStream fs = null;
            byte[] byteBuffer = null;
            int bytesRead = 0;

            if ("" != remoteDirectory)
            {
                // With an empty name this makes WorkDir itself. If it already exists the failure
                // is only logged and the upload goes on.
                CreateDirectory("");
                remoteFile = remoteDirectory + "/" + remoteFile;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "UploadFile (" + remoteFile + ") to " + host);

            ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + remoteFile);
            ftpRequest.Credentials =
              new NetworkCredential(user, pass, "");
            ftpRequest.UseBinary = true;
            ftpRequest.UsePassive = true;
            ftpRequest.KeepAlive = true;
            ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
            try
            {
                // GetRequestStream logs in and opens the data connection for the store command
                // before any local data is read.
                ftpStream = ftpRequest.GetRequestStream();
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "UploadFile GetRequestStream() (" + remoteFile + ") exception: " + str);
                // ftpStream is shared, so this closes whatever stream an earlier call left in it;
                // this request's stream was not obtained.
                if (ftpStream != null)
                    ftpStream.Close();
                return false;
            }
            try
            {
                // FileMode.Open needs localFile to exist. A missing or locked file is caught below
                // and returns false.
                fs = new FileStream(localFile, FileMode.Open);
                byteBuffer = new byte[bufferSize];
                bytesRead = fs.Read(byteBuffer, 0, bufferSize);
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "UploadFile open local file(" + remoteFile + ") exception: " + Ex.ToString());
                if (ftpStream != null)
                    ftpStream.Close();
                if (fs != null)
                    fs.Close();
                return false;
            }
            try
            {
                // Copies in bufferSize chunks; for example a 5000-byte file goes out as 2048, 2048
                // and 904 bytes, and the next read returns 0.
                while (bytesRead != 0)
                {
                    ftpStream.Write(byteBuffer, 0, bytesRead);
                    bytesRead = fs.Read(byteBuffer, 0, bufferSize);
                }
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "UploadFile ftp send(" + remoteFile + ") exception: " + str);
                returnCode = false;
            }
            if (fs != null)
                fs.Close();
            // Closing the request stream completes the upload. No response is read afterwards.
            if (ftpStream != null)
                ftpStream.Close();
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "UploadFile Complete(" + remoteFile + ") to " + host);
            return returnCode;
        }
//===================================================================
//===================================================================
        public bool Delete(string deleteFile)
        {
            // Deletes one file relative to WorkDir. It returns true once the server accepts the
            // delete and false on any WebException.
            try
            {
                if ("" != remoteDirectory)
                {
                    deleteFile = remoteDirectory + "/" + deleteFile;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "Delete (" + deleteFile + ") on " + host);
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + deleteFile);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();

                // GetResponse sends the command and waits for the reply, so a refused delete shows
                // up here as a WebException.
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                // ftpStream is shared by all methods and may still hold a stream from an earlier
                // call.
                if (ftpStream != null)
                    ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "Delete (" + deleteFile + ") exception: " + str);
                return false;
            }

            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "Delete Complete (" + deleteFile + ") on " + host);
            return true;
        }
//===================================================================
//===================================================================
        public bool Rename(string currentFileNameAndPath, string newFileName)
        {
            // Renames a file relative to WorkDir, passing newFileName unchanged. It returns true
            // on success and false on any WebException.
            try
            {
                if ("" != remoteDirectory)
                {
                    currentFileNameAndPath = remoteDirectory + "/" + currentFileNameAndPath;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "Rename (" + currentFileNameAndPath + ") on " + host);
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + currentFileNameAndPath);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                ftpRequest.Method = WebRequestMethods.Ftp.Rename;
                // The request changes into the file's folder first, so RenameTo is the bare new
                // name, relative to that folder.
                ftpRequest.RenameTo = newFileName;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                if (ftpStream != null)
                    ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                // The failure log names the new name, not the source path.
                Logging.Instance.Log(LoggingFlag.lf_Always, "Rename (" + newFileName + ") exception: " + str);
                return false;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "Rename Complete(" + newFileName + ") on " + host);
            return true;
        }
//===================================================================
//===================================================================
        public void ChangeWorkDir(string newdir)
        {
            // This runs before the null check, so a null newdir is logged as empty text and then
            // throws.
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "ChangeWorkDir: current: " + remoteDirectory + " and changing to " + newdir + " on " + host);
            if (newdir == null)
                throw new ArgumentNullException();
            // ".." drops the last level: "a/b/c" becomes "a/b", "a" with no slash becomes empty,
            // and an empty WorkDir stays empty.
            if (".." == newdir)
            {
                int slashIndex = remoteDirectory.LastIndexOf('/');
                remoteDirectory = (slashIndex >= 0) ? remoteDirectory.Substring(0, slashIndex) : "";
            }
            else
            {
                // Any other name is appended as is, so "x/y" adds two levels at once. An empty
                // name on a non-empty WorkDir leaves a trailing "/".
                if ("" == remoteDirectory)
                {
                    remoteDirectory = newdir;
                }
                else
                {
                    remoteDirectory = remoteDirectory + "/" + newdir;
                }
            }
        }
//===================================================================
//===================================================================
        public bool RemoveDirectory(string targetDirectory)
        {
            // Removes targetDirectory resolved under WorkDir and returns false on any
            // WebException. Unlike the other commands it leaves ftpStream untouched.
            try
            {
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "RemoveDirectory: " + targetDirectory + " on " + host);
                if ("" != remoteDirectory)
                {
                    targetDirectory = remoteDirectory + "/" + targetDirectory;
                }
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + targetDirectory);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                ftpRequest.Method = WebRequestMethods.Ftp.RemoveDirectory;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "RemoveDirectory (" + targetDirectory + ") exception: " + str);
                return false;
            }
            return true;
        }
//===================================================================
//===================================================================
        public bool DeleteDirectory(string directoryName)
        {
            // Deletes directoryName under WorkDir recursively: subdirectories first, then files,
            // then the directory itself. WorkDir is saved so it can be put back on the early exit.
            string saveWorkDir = this.WorkDir;

            ChangeWorkDir(directoryName);
            // The WorkDir expected after a plain one-level step; for example WorkDir "a" and name
            // "b" give "a/b", and an empty WorkDir gives just "b".
            string dname = ("" == saveWorkDir) ? directoryName : saveWorkDir + "/" + directoryName;
            // This check rejects names that ChangeWorkDir does not append verbatim, such as "..",
            // and puts WorkDir back as it was.
            if (dname.CompareTo(this.WorkDir) != 0)
            {
                this.WorkDir = saveWorkDir;
                return false;
            }
            string dirName = this.WorkDir;
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DeleteDirectory: " + dirName + " on " + host);
            // GetList sets WorkDir to dirName again and fills remoteFiles with this directory's
            // entries. Its result is not checked, and an empty listing leaves files null.
            GetList(dirName);
            // The listing is copied to a local before recursing, because the nested GetList calls
            // replace remoteFiles.
            FileItem[] files = GetDirectoryListing();
            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].IsDirectory)
                    {
                        // Each nested call steps into the child and ends with ChangeWorkDir(".."),
                        // so WorkDir is this directory again before the next entry.
                        DeleteDirectory(files[i].FileTitle);
                    }
                }
                // The nested calls have returned WorkDir to this directory, so the Delete calls
                // below resolve each file name inside it.
                dirName = this.WorkDir;
                for (int i = 0; i < files.Length; i++)
                {
                    if (!files[i].IsDirectory)
                    {
                        // Waits 100 ms before each file delete; for example 20 files add at least
                        // 2 seconds.
                        Thread.Sleep(100);
                        Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DeleteDirectory: file " + files[i].FileTitle + " on " + host);
                        // Delete results are ignored. Only the final RemoveDirectory result is
                        // returned, and it fails if any file remained.
                        Delete(files[i].FileTitle);
                    }
                }
            }
            // Steps back to the parent so RemoveDirectory resolves directoryName relative to it.
            ChangeWorkDir("..");
            dirName = this.WorkDir;
            // WorkDir is now the parent, so the relative name resolves to the directory that was
            // just emptied.
            return RemoveDirectory(directoryName);
        }
//===================================================================
//===================================================================
        public bool CreateDirectory(string newDirectory)
        {
            // Sends a make-directory command for newDirectory under WorkDir. It returns false on
            // any WebException, which includes the server refusing the name.
            try
            {
                if ("" != remoteDirectory)
                {
                    newDirectory = remoteDirectory + "/" + newDirectory;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "CreateDirectory: " + newDirectory + " on " + host);
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + newDirectory);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                if (ftpStream != null)
                    ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (WebException e)
            {
                FtpWebResponse response = (FtpWebResponse)e.Response;
                string str = response != null ? response.StatusDescription : e.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "CreateDirectory (" + newDirectory + ") exception: " + str);
                return false;
            }
            return true;
        }
//===================================================================
//===================================================================
        public bool UploadDirectory(string path, bool recurse, string mask)
        {
            // Copies local folder path into a subfolder of WorkDir with the same last name,
            // uploading files that match mask and, when recurse is set, each local subfolder the
            // same way. It returns false if any file or subfolder upload fails.
            bool returnCode = true;

            // Both separators count, so "data\sets" and "data/sets" both give "sets". A path that
            // ends in a separator yields an empty name.
            string[] parts = path.Replace("/", "\\").Split('\\');
            string dirName = parts[parts.Length - 1];
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "UploadDirectory: " + path + " on " + host);
            // The result is ignored, so an already existing remote folder does not stop the
            // upload.
            CreateDirectory(dirName);
            ChangeWorkDir(dirName);
            // GetFiles matches mask in this folder only. Subfolders are reached through the
            // recursive calls below, regardless of mask.
            string[] fileInfo = Directory.GetFiles(path, mask);
            foreach (string file in fileInfo)
            {
                // UploadFile calls CreateDirectory("") whenever WorkDir is non-empty, so every
                // file also sends a make-directory request for the current folder.
                if (!UploadFile(file, Path.GetFileName(file)))
                    returnCode = false;
            }
            if (recurse)
            {
                foreach (string dir in Directory.GetDirectories(path))
                {
                    // Each nested call steps WorkDir into its own folder and back, so the next
                    // sibling is created beside it, not inside it.
                    if (!UploadDirectory(dir, recurse, mask))
                        returnCode = false;
                }
            }

            // Balances the ChangeWorkDir(dirName) above so WorkDir is unchanged on return.
            ChangeWorkDir("..");
            return returnCode;
        }
//===================================================================
//===================================================================
        public bool DownloadDirectory(string path, bool recurse)
        {
            // Copies the remote tree at WorkDir into local folders under path, then steps WorkDir
            // up one level, so the caller must ChangeWorkDir into the folder first. It returns
            // false only when an exception reaches the catch below; the results of DownloadFile
            // and of the nested calls are ignored.
            bool returnCode = true;
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DownloadDirectory: " + this.WorkDir + " on " + host);
            // The result is ignored. An empty listing leaves files null and takes the else branch
            // below, which only creates the local folder.
            GetList(this.WorkDir);
            
            try
            {
                // Kept in a local because the nested calls below run GetList again and replace
                // remoteFiles.
                FileItem[] files = GetDirectoryListing();
                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Subdirectories are handled before this level's files, so nested folders
                        // download first.
                        if (recurse && files[i].IsDirectory)
                        {
                            // Names with separators, colons, "." or ".." are skipped so an entry
                            // can neither leave the local target folder nor corrupt WorkDir.
                            if (!IsPlainEntryName(files[i].FileTitle))
                            {
                                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadDirectory: skipping directory entry (" + files[i].FileTitle + ") on " + host);
                                continue;
                            }
                            ChangeWorkDir(files[i].FileTitle);
                            // The recursive call ends with ChangeWorkDir(".."), which returns
                            // WorkDir to this directory before the next entry.
                            DownloadDirectory(path, recurse);
                        }
                    }
                    Logging.Instance.Log(LoggingFlag.lf_ConfigChange,"DownloadDirectory: files " + files.Length + " on " + host);
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (!files[i].IsDirectory)
                        {
                            if (!IsPlainEntryName(files[i].FileTitle))
                            {
                                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadDirectory: skipping file entry (" + files[i].FileTitle + ") on " + host);
                                continue;
                            }
                            // FilePath is WorkDir at listing time; for example path C:\out\ and
                            // FilePath cfg/sub give the folder C:\out\cfg\sub. path is joined by
                            // plain concatenation, so it needs a trailing separator.
                            string dirName = files[i].FilePath.Replace("/", "\\");
                            string dname = path + dirName;
                            if (!Directory.Exists(dname))
                            {
                                    Directory.CreateDirectory(dname);
                            }
                            string filename = Path.Combine(dname, files[i].FileTitle);
                            // The local name is passed with forward slashes, which Windows file
                            // APIs also accept. The file name is relative to WorkDir, which
                            // GetList set to this folder.
                            DownloadFile(files[i].FileTitle, filename.Replace("\\", "/"));
                        }
                    }
                }
                else
                {
                    // With no entries the local copy of WorkDir is still created, so empty remote
                    // folders also appear locally.
                    string dirName = path + this.WorkDir.Replace("/", "\\");
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                }
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DownloadDirectory: (" + path + ") exception: " + Ex.ToString());
                returnCode = false;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DownloadDirectory: done on " + host);

            // Undoes the ChangeWorkDir made by the caller or by the parent level's loop, leaving
            // WorkDir one level up.
            ChangeWorkDir("..");
            return returnCode;
        }
//===================================================================
//===================================================================
        public string GetFileCreatedDateTime(string fileName)
        {
            // Returns the modification time of fileName under WorkDir as DateTime.ToString() text
            // in the current culture, or an empty string if any step fails.
            if ("" != remoteDirectory)
            {
                fileName = remoteDirectory + "/" + fileName;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "GetFileCreatedDateTime: " + fileName + " on " + host);
            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + fileName);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                ftpRequest.Method = WebRequestMethods.Ftp.GetDateTimestamp;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                ftpStream = ftpResponse.GetResponseStream();
                StreamReader sr = new StreamReader(ftpStream);
                string str = null;
                try
                {
                    // The time stamp comes in the reply (LastModified); the stream holds no data.
                    sr.ReadToEnd();
                    str = ftpResponse.LastModified.ToString();
                }
                catch (Exception Ex)
                {
                    Logging.Instance.Log(LoggingFlag.lf_Always, "GetFileCreatedDateTime (" + fileName + ") exception1: " + Ex.ToString());
                    // A read failure gives an empty string, but the reader, stream and response
                    // are still closed below.
                    str = "";
                }
                sr.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "GetFileCreatedDateTime: " + str);
                return str;
            }
            catch (WebException Ex)
            {
                FtpWebResponse response = (FtpWebResponse)Ex.Response;
                string str = response != null ? response.StatusDescription : Ex.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "GetFileCreatedDateTime (" + fileName + ") exception: " + str);
            }
            return "";
        }
//===================================================================
//===================================================================
        public string GetFileSize(string fileName)
        {
            // Returns the size of fileName under WorkDir in bytes, as decimal text, or an empty
            // string on failure.
            if ("" != remoteDirectory)
            {
                fileName = remoteDirectory + "/" + fileName;
            }
            Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "GetFileSize: " + fileName + " on " + host);
            try
            {
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + fileName);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

                ftpStream = ftpResponse.GetResponseStream();
                StreamReader sr = new StreamReader(ftpStream);
                // The size comes in the reply (ContentLength); the stream holds no data.
                string str = ftpResponse.ContentLength.ToString();
                try
                {
                    // If the stream does hold text, that text replaces the ContentLength value.
                    while (sr.Peek() != -1)
                    {
                        str = sr.ReadToEnd();
                    }
                }
                catch (WebException e)
                {
                    FtpWebResponse response = (FtpWebResponse)e.Response;
                    string str2 = response != null ? response.StatusDescription : e.Message;
                    Logging.Instance.Log(LoggingFlag.lf_Always, "GetFileSize (" + fileName + ") exception: " + str2);
                    return "";
                }
                sr.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "GetFileSize: " + str);
                return str;
            }
            catch (WebException Ex)
            {
                FtpWebResponse response = (FtpWebResponse)Ex.Response;
                string str = response != null ? response.StatusDescription : Ex.Message;
                Logging.Instance.Log(LoggingFlag.lf_Always, "GetFileSize (" + fileName + ") exception: " + str);
            }
            return "";
        }
//===================================================================
//===================================================================
        public FileItem[] GetDirectoryListing()
        {
            // Returns the shared array itself, not a copy. It is null after a listing with no
            // entries, and the next GetList replaces it.
            return remoteFiles;
        }
//===================================================================
//===================================================================
        private string[] RemoveRedundantItems(string[] Input)
        {
            // Keeps the order and drops only empty strings; for example ["a", "", "", "b"] becomes
            // ["a", "b"].
            int i;
            int Matches = 0;
            // Sized for the case with no empty strings, then trimmed to Matches by the copy below.
            string[] temp = new string[Input.Length];

            for (i = 0; i < Input.Length; i++)
            {
                if (Input[i] != "")
                {
                    temp[Matches] = Input[i];
                    Matches++;
                }
            }

            string[] output = new string[Matches];
            Array.Copy(temp, output, Matches);

            return output;
        }
//===================================================================
//===================================================================
        public bool GetList(string dir)
        {
            // Parses a DOS-style listing whose lines are date, time, "<DIR>" or a size, then the
            // name, into FileItem entries, and returns whether any entry was found.
            string[] Args;
            string[] buf;
            DateTime combined;
            int year;
            // GetList also sets the working directory to dir, so after a listing WorkDir equals
            // the listed path and later relative operations resolve against it.
            remoteDirectory = dir;
            // Cleared before the request, so a failed listing never leaves the previous
            // directory's entries visible.
            remoteFileCount = 0;
            remoteFiles = null;

           // dir is used as given and not joined to WorkDir. Failures inside DirectoryListDetailed
           // come back as one empty line, which the loop skips.
           string[] Input = DirectoryListDetailed(dir);

            foreach(string VARIABLE in Input)
            {
                if (""==VARIABLE)continue;
                // Splitting on single spaces leaves empty fields wherever the listing pads with
                // several spaces. Those are removed so fields 0 to 3 line up.
                Args = RemoveRedundantItems(VARIABLE.Split(' '));

                /* ========================= Compile Filename ========================= */
                if (Args.Length > 4)
                {
                    // Names with spaces are joined again; for example the fields [date, time,
                    // 1024, my, file.txt] give the name "my file.txt". Runs of spaces inside a
                    // name become one space.
                    Args[3] = string.Join(" ", Args, 3, (Args.Length - 3));
                    string[] temp = new string[4];
                    if (Args != null)
                        Array.Copy(Args, temp, 4);
                    Args = temp;
                }

                /* ======================== Add Entry To Array ======================== */
                FileItem[] tempRemoteFiles = new FileItem[remoteFileCount + 1];
                if (remoteFiles != null)
                    Array.Copy(remoteFiles, tempRemoteFiles, remoteFileCount);
                remoteFiles = tempRemoteFiles;

                /* ========================== Basic File Info ========================= */
                remoteFiles[remoteFileCount] = new FileItem();
                remoteFiles[remoteFileCount].FileTitle = Args[3];
                // Each entry records the listed directory, which DownloadDirectory uses to build
                // local folder paths.
                remoteFiles[remoteFileCount].FilePath = remoteDirectory;
                // Only the exact token "<DIR>" marks a directory. Any other third field is parsed
                // as a size, and a non-numeric one throws FormatException out of GetList.
                remoteFiles[remoteFileCount].IsDirectory = (Args[2].CompareTo("<DIR>") == 0);

                /* ============================ Size Stuffs =========================== */
                if (!remoteFiles[remoteFileCount].IsDirectory)
                    remoteFiles[remoteFileCount].FileSize = Int64.Parse(Args[2]);

                /* ======================== Date And Time Stuffs ===================== */
                buf = Args[0].Split('-');
                // The date field is read as month, day, then two-digit year, and the time as hours
                // and minutes. Seconds are set to 0.
                string[] processTime = Args[1].Split(':');
                year = Int32.Parse(buf[2]);
                // Two-digit years above 50 map to the 1900s, the rest to the 2000s: "07-01-99"
                // gives 1999, "03-15-24" gives 2024 and "50" gives 2050.
                combined = new DateTime((year > 50 ? 1900 + year : 2000 + year),
                    Int32.Parse(buf[0]), Int32.Parse(buf[1]),
                    Int32.Parse(processTime[0]), Int32.Parse(processTime[1]), 0);
                remoteFiles[remoteFileCount].FileDate = combined;
                remoteFileCount++;
            }

            // True only when at least one entry was parsed. An empty or failed listing leaves
            // GetDirectoryListing returning null.
            return remoteFileCount > 0;
        }
//===================================================================
//===================================================================
        public string[] DirectoryListDetailed(string directory)
        {
            // Fetches the raw detailed listing for directory, which is relative to the login
            // directory, and splits it into lines. Each failure is logged and returns a
            // one-element array holding an empty string, so callers never get null.
            try
            {
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DirectoryListDetailed Start: " + this.host + "/" + directory + " Local IP " + localIPAddress);
                ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + directory);
                ftpRequest.Credentials =
                  new NetworkCredential(user, pass, "");
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                ftpRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPAddress);
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                ftpRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory + ") Setting up exception: " + Ex.ToString());
                string[] str2 = new string[1];
                str2[0] = "";
                return str2;
            }
            try
            {
                // The inner catch handles FTP-level errors and logs the server status code. The
                // outer catch handles anything else, such as socket or timeout failures without a
                // response object.
                try
                {
                    ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                }
                catch (WebException e)
                {
                    string strerror = e.Response != null ? ((FtpWebResponse)e.Response).StatusDescription : e.Message;
                    int ercode = (int)((FtpWebResponse)e.Response).StatusCode;
                    Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed GetResponse exception description: " + strerror + " Code: " + ercode);
                    string[] str2 = new string[1];
                    str2[0] = "";
                    return str2;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DirectoryListDetailed: " + this.host + "/" + directory
                        + " Local IP " + localIPAddress + " GetResponse Success");
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory + ") GetResponse exception: " + Ex.ToString());
                string[] str2 = new string[1];
                str2[0] = "";
                return str2;
            }
            try
            {
                try
                {
                    ftpStream = ftpResponse.GetResponseStream();
                }
                catch (WebException e)
                {
                    string strerror = e.Response != null ? ((FtpWebResponse)e.Response).StatusDescription : e.Message;
                    Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed GetResponseStream exception: " + strerror);
                    string[] str2 = new string[1];
                    str2[0] = "";
                    return str2;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DirectoryListDetailed: " + this.host + "/" + directory
                        + " Local IP " + localIPAddress + " GetStream Success");
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory +") GetResponseStream exception: " + Ex.ToString());
                string[] str2 = new string[1];
                str2[0] = "";
                return str2;
            }
            try
            {
                // ReadToEnd holds the whole listing in memory before it is split.
                StreamReader sr = new StreamReader(ftpStream);
                string str = null;
                try
                {
                    str = sr.ReadToEnd();
                }
                catch (Exception Ex)
                {
                    Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory + ") ReadToEnd exception: " + Ex.ToString());
                    string[] str2 = new string[1];
                    str2[0] = "";
                    return str2;
                }
                Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DirectoryListDetailed: " + this.host + "/" + directory
                    + " Local IP " + localIPAddress + " GetData Success");
                sr.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                // A null text falls through to the same one-empty-line result as a failure.
                if (str != null)
                {
                    try
                    {
                        // Splitting on the characters '\r' and '\n' separately leaves an empty
                        // string between each pair. GetList skips those.
                        string[] Args = str.Split(("\r\n").ToCharArray());
                        Logging.Instance.Log(LoggingFlag.lf_ConfigChange, "DirectoryListDetailed: done");
                        return Args;
                    }
                    catch (Exception Ex)
                    {
                        Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory + ") exception making array: " + Ex.ToString());
                        string[] str2 = new string[1];
                        str2[0] = "";
                        return str2;
                    }
                    
                }
                string[] str1 = new string[1];
                str1[0] = "";
                return str1;
            }
            catch (Exception Ex)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "DirectoryListDetailed (" + directory + ") exception: " + Ex.ToString());
                string[] str2 = new string[1];
                str2[0] = "";
                return str2;
            }
        }
//===================================================================
        private static bool IsPlainEntryName(string name)
        {
            // For example "cfg.txt" passes, while "..", "a/b", "C:x" and "" fail.
            return !string.IsNullOrEmpty(name) && name != "." && name != ".."
                && name.IndexOfAny(new[] { '/', '\\', ':' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
//===================================================================
        private IPEndPoint BindIPAddress(ServicePoint servicePoint, IPEndPoint remoteEndPoint, int retryCount)
        {
            // No interface was chosen, so the OS picks the route.
            if (LocalIPEndPoint == null)
                return new IPEndPoint(IPAddress.Any, 0);
            
            // The framework calls this delegate again with a higher retryCount each time binding
            // fails. Counts 0 to 4 bind to LocalIPEndPoint, and from 5 on it falls back to any
            // local address so the connection can still be made.
            if (retryCount >= 5)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, "Network connection via " + LocalIPEndPoint.Address.ToString() + " is not availble. Trying any IP");
                return new IPEndPoint(IPAddress.Any, 0);
            }

            // The same endpoint object is returned on every call. Its port 0 lets each connection
            // get its own local port.
            return LocalIPEndPoint;
        }
    }
}
