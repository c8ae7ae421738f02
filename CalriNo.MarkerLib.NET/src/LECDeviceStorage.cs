using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	// The class of LECDeviceStorage is used to embody an indvidual storage location of device/folder list being presented in the
	// Folders pane of the UI.  The separate tree nodes for the storage namespaces within devices are instances of this class...
	/// <summary>
	/// LECDeviceStorage is a _partial_ structure.  When Folder lists are retreived from a device, a list of LECDeviceFolders is also returned.
	/// These folder classes are _child_ or _detail_ structures added to the device store class.  A device store instance (Perm / USBPerm / RAM / WorkingFolder) will complete the
	/// description of a _folder_, the latter part of the storage data is embodied in the associated LECDevice in the appropriate per-store LECDeviceStorage instance.
	/// </summary>
	public sealed class LECDeviceStorage : GlobalizedObject
	{
		private	BaseDetectedDevice	ownerDevice;

		// Briefly describe things about this storage
		private Bitmap	displayImage = null;
		private LECFolderLocation	folderLocation = LECFolderLocation.Default;
		// Copy the LECDeviceFolders for easy folder picker...
		internal List<LECDeviceFolders>	userFolderList = new List<LECDeviceFolders>();

		// Cache these all in case we need to fix one up?
		private string	displaytext = "Default";	// Will always be in english, or western 8b/char format
		private string	imageKey = "Default";

		/// <summary>
		/// Construct a device storage description (for a per device store) in a device instance...
		/// </summary>
		public	LECDeviceStorage(BaseDetectedDevice baseDevice, Bitmap image, string text, string key, LECFolderLocation location)
		{
			ownerDevice = baseDevice;
			// Cache constructor params
			displayImage = image;
			displaytext = text;
			imageKey = key;
			folderLocation = location;
		}

		public override string ToString()
		{
			return Text;
		}

		#region Device ToString() handler (calls into LocString GetString() to get localized text!)
		/// <summary>
		/// Get the device's name, or the base device name for this class...
		/// </summary>
		[Description("2291"), GlobalizedCategory("CAT1,491"), DisplayName("2291")]
		[ReadOnly(true), Browsable(true)]
		public BaseDetectedDevice Device
		{
			get
			{
				return (ownerDevice);
			}
		}
		#endregion	// End of Device ToString() handler

		#region Location discriptor properties
		/// <summary>
		/// Get the device's overall location (default, RAM, user perm, or perm)
		/// </summary>
		[Browsable(false)]
		public LECFolderLocation Location
		{
			get
			{
				return (folderLocation);
			}
		}
		#endregion	// End of Device Location discriptor properties

		#region Subfolder path list
		[Browsable(false)]
		public LECDeviceFolders[]	UserFolderArray
		{
			get
			{
				return (userFolderList.ToArray());
			}
		}
		#endregion	// End of Subfolder path list

		#region Fixed key discriptor properties
		/// <summary>
		/// Returns the txt associated with the device (localized, if available)...
		/// </summary>
		[Browsable(false)]
		public string Text
		{
			get
			{
				return (displaytext);
			}
		}
		#endregion	// End of fixed device name

		#region Icon for device locations
		/// <summary>
		/// Get the image needed for this namespace
		/// </summary>
		[Browsable(false)]
		public Bitmap Image
		{
			get
			{
				return (displayImage);
			}
		}
		#endregion	// End of Icon for namespace, Icon for overall device

		#region Key for device locations
		/// <summary>
		/// Get the key for this namespace (used for lookups and images)
		/// </summary>
		[Browsable(false)]
		public string Key
		{
			get
			{
				return (imageKey);
			}
		}
		#endregion	// End of Key for tree projection node

		#region Grid Load report over current store
		/// <summary>
		/// Computes space based on the actual storage location...
		/// </summary>
		public uint	GetAvailableSpace()
		{
			// Only the PermanentStoreUser and USBPermStoreUser locations query the device. Every
			// other location reports 0, and Device must be non-null for the two store cases.
			switch (Location)
			{
				case LECFolderLocation.PermanentStoreUser:
					return (Device.FreePermStorage);
				case LECFolderLocation.USBPermStoreUser:
					return (Device.FreeUSBStorage);
				default:
					break;
			}
			return (0);
		}
		#endregion	// End of Grid Load report over current store
	//======  End of Class LECDeviceStorage
	}
}
