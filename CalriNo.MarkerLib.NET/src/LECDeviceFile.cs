/*
 * Wraps one file found on a detected device as a read-only object for a property grid. The
 * constructor stores the device, the folder location and the FileItem. Each visible property reads
 * straight through to them on every get, so the shown values follow the FileItem. ToString returns
 * the file title, so lists of these objects show file names.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using WW.Cad.Model;
using WW.Cad.Base;
using WW.Cad.Model.Entities;
using WW.Cad.IO;

namespace CalriNo.MarkerLib.NET
{
    public sealed class LECDeviceFile : GlobalizedObject
    {
        #region local variables

        private BaseDetectedDevice ownerDevice;
        private FileItem fileItem;
        /// <summary>
        /// Job is only the field's starting value; the constructor always overwrites it.
        /// </summary>
        private LECFolderLocation folderLocation = LECFolderLocation.Job;

        #endregion

        /// <summary>
        /// file must not be null, because every file property dereferences it when read.
        /// </summary>
        public LECDeviceFile(BaseDetectedDevice baseDevice, LECFolderLocation location, FileItem file)
        {
            ownerDevice = baseDevice;
            folderLocation = location;
            fileItem = file;
        }

        #region Overriden methods

        public override string ToString()
        {
            return this.FileName;
        }

        #endregion
        #region Public properties

        [ReadOnly(true)]
        [GlobalizedCategory("CAT1,3")]
        [DisplayName("2292")]
        [Description("2292")]
        [Browsable(true)]
        public string FileName
        {
            get { return fileItem.FileTitle; }
        }

        [DisplayName("420")]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT1,3")]
        [Description("420")]
        [Browsable(true)]
        public string FileSize
        {
            get 
            {
                // Any size below 1024, including zero, reports "1 KB". Larger sizes use truncating
                // integer division, so 2047 gives "1 KB" and 2048 gives "2 KB".
                if (fileItem.FileSize < 1024)
                    return "1 KB";
                else
                    return System.Convert.ToString(fileItem.FileSize / 1024) + " KB"; 
            }
        }

        [ReadOnly(true)]
        [GlobalizedCategory("CAT1,3")]
        [DisplayName("2480")]
        [Description("2480")]
        [Browsable(true)]
        public string FileDate
        {
            get { return fileItem.FileDate.ToString(); }
        }

        [GlobalizedCategory("CAT1,3")]
        [ReadOnly(true)]
        [DisplayName("3214")]
        [Description("3214")]
        [Browsable(true)]
        public string FilePath
        {
            get { return fileItem.FilePath; }
        }

        [GlobalizedCategory("CAT2,491")]
        [Description("2291")]
        [Browsable(true)] 
        [ReadOnly(true)]
        [DisplayName("2291")]
        public BaseDetectedDevice Device
        {
            get { return ownerDevice; }
        }

        [GlobalizedCategory("CAT2,491")]
        [ReadOnly(true)]
        [DisplayName("1220")]
        [Description("1220")]
        [Browsable(true)]
        public LECFolderLocation Location
        {
            get { return folderLocation; }
        }

        /// <summary>
        /// Hidden from the grid; gives callers the underlying FileItem itself rather than a
        /// formatted string.
        /// </summary>
        [Browsable(false)]
        public FileItem FileDescriptor
        {
            get { return this.fileItem; }
        }

        #endregion
    }
}
