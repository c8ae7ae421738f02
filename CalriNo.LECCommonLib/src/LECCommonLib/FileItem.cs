using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// One entry of a device directory listing, as FtpConnection2.GetList and the device file lists
    /// use it.
    /// </summary>
    public class FileItem
    {
        /// <summary>
        /// Title and path start as empty strings, so a new item never returns null for them unless
        /// null is set.
        /// </summary>
        private string fileTitle = String.Empty;
        private string filePath = String.Empty;
        private long fileSize;
        /// <summary>
        /// Left unset, FileDate stays DateTime.MinValue and FileSize stays 0.
        /// </summary>
        private DateTime fileDate;
        private bool isDirectory;

        public FileItem()
        {
        }

        public string FileTitle
        {
            get { return fileTitle; }
            set { fileTitle = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public DateTime FileDate
        {
            get { return fileDate; }
            set { fileDate = value; }
        }

        public bool IsDirectory
        {
            get { return isDirectory; }
            set { isDirectory = value; }
        }
    }
}
