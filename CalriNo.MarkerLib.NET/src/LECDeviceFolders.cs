/*
 * Describes one storage folder of a detected device for display, holding its image, caption, image
 * key, resource name and folder location. All fields come from the single constructor, so the
 * field defaults are always replaced. ToString returns the caption, so list and tree controls show
 * it. GetAvailableSpace maps the location to the device's free permanent or USB storage.
 */
using System.ComponentModel;
using System.Drawing;
using CalriNo.LocalizedStrings;

using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
	public sealed class LECDeviceFolders : GlobalizedObject
	{
		/// <summary>
		/// The device this folder belongs to; GetAvailableSpace reads its free-space values.
		/// </summary>
		private		BaseDetectedDevice				ownerDevice = null;
		private		Bitmap							displayImage = null;
		private		LECFolderLocation				folderLocation = LECFolderLocation.LEC_CONTROLLER_RAW_FOLDER;
		private		string							displayText = "Default";
		private		string							resourceName = string.Empty;
		private		string							imageKey = "Default";

		/// <param name="baseDevice"></param>
		/// <param name="image"></param>
		/// <param name="displayText"></param>
		/// <param name="resourceName"></param>
		/// <param name="key"></param>
		/// <param name="location"></param>
		public LECDeviceFolders( BaseDetectedDevice baseDevice, Bitmap image, string displayText,
								 string resourceName, string key, LECFolderLocation location )
		{
			this.ownerDevice = baseDevice;
			this.displayImage = image;
			this.displayText = displayText;
			this.resourceName = resourceName;
			this.imageKey = key;
			this.folderLocation = location;
		}

		public override string ToString()
		{
			return this.Text;
		}

		/// <summary>
		/// Device and Location are the only members shown in the property grid, read-only and under
		/// a localized category; the rest are marked not browsable.
		/// </summary>
		[GlobalizedCategory("CAT1,491"), ReadOnly(true),
		DisplayName("2291"), Description("2291"), Browsable(true)]
		public BaseDetectedDevice Device
		{
			get
			{
				return this.ownerDevice;
			}
		}
		
		[GlobalizedCategory("CAT1,491"), ReadOnly(true),
		DisplayName("1220"), Description("1220"), Browsable(true)]
		public LECFolderLocation Location
		{
			get
			{
				return this.folderLocation;
			}
		}
		
		[Browsable(false)]
		public string Text
		{
			get
			{
				return this.displayText;
			}
		}
		
		[Browsable(false)]
		public string ResourceName
		{
			get
			{
				return resourceName;
			}
		}

		[Browsable(false)]
		public Bitmap Image
		{
			get
			{
				return displayImage;
			}
		}

		[Browsable(false)]
		public string Key
		{
			get
			{
				return imageKey;
			}
		}

		/// <summary>
		/// Returns the free storage space of the device for this folder's location.
		/// </summary>
		/// <returns></returns>
		public uint GetAvailableSpace()
		{
			switch( this.Location )
			{
				case LECFolderLocation.LEC_CONTROLLER_RAW_FOLDER:
				// Raw, permanent and controller-permanent locations all count against the device's
				// permanent storage.
				case LECFolderLocation.LEC_PERM_RAW_FOLDER:
				case LECFolderLocation.LEC_CONTROLLER_PERM_FOLDER:

					return this.Device.FreePermStorage;

				case LECFolderLocation.LEC_CONTROLLER_USB_RAW_FOLDER:
				// Both USB locations share the device's USB free space.
				case LECFolderLocation.LEC_USB_RAW_FOLDER:

					return this.Device.FreeUSBStorage;
			}

			// Any location not listed above reports zero free space.
			return 0;
		}
	} // of class
}
