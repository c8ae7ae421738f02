/*
 * Wraps one file found on a detected device as a read-only object for a property grid. It pairs
 * the device, the folder location and the FileItem given to the constructor. The file name, size,
 * date and path are read from the FileItem on each access rather than stored here.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MotionControlLib;


namespace CalriNo.MarkerLib.NET
{
	public sealed class LECDeviceFile : GlobalizedObject
	{
		private BaseDetectedDevice ownerDevice	   = null;
		private LECFolderLocation folderLocation = LECFolderLocation.DEVICE_LOCATION;
		private FileItem fileItem		   = null;

		public LECDeviceFile(BaseDetectedDevice baseDevice, LECFolderLocation location, FileItem file)
		{
			ownerDevice    = baseDevice;
			folderLocation = location;
			fileItem	   = file;
		}

		public override string ToString()
		{
			return this.FileName;
		}

		[Browsable(true), ReadOnly(true),
		Description("2292"),
		GlobalizedCategory("CAT1,3"),
		DisplayName("2292")]
		public string FileName
		{
			get {return fileItem.FileTitle;}
		}

		[Browsable(true), ReadOnly(true),
		Description("420"),
		GlobalizedCategory("CAT1,3"),
		DisplayName("420")]
		public string FileSize
		{
			get
			{
				// Sizes are shown in whole kilobytes using integer division, and anything under
				// 1024 bytes, including 0, is shown as 1 KB; for example 2047 bytes gives 1 KB and
				// 2048 gives 2 KB.
				if (fileItem.FileSize < 1024)
					return "1 KB";
				else
					return Convert.ToString(fileItem.FileSize / 1024) +" KB";
			}
		}

		[Browsable(true), ReadOnly(true),
		Description("2480"),
		GlobalizedCategory("CAT1,3"),
		DisplayName("2480")]
		public string FileDate
		{
			get {return fileItem.FileDate.ToString();}
		}

		[Browsable(true), ReadOnly(true),
		Description("3214"),
		GlobalizedCategory("CAT1,3"),
		DisplayName("3214")]
		public string FilePath
		{
			get {return fileItem.FilePath;}
		}

		[Browsable(true), ReadOnly(true),
		Description("2291"),
		GlobalizedCategory("CAT2,491"),
		DisplayName("2291")]
		public BaseDetectedDevice Device
		{
			get {return ownerDevice;}
		}

		[Browsable(true), ReadOnly(true),
		Description("1220"),
		GlobalizedCategory("CAT2,491"),
		DisplayName("1220")]
		public LECFolderLocation Location
		{
			get {return folderLocation;}
		}

		/// <summary>
		/// This is hidden from the grid but gives code access to the underlying FileItem.
		/// </summary>
		[Browsable(false)]
		public FileItem FileDescriptor
		{
			get {return fileItem;}
		}
	}
}
