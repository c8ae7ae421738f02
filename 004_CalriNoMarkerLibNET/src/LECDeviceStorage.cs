using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using System.Drawing;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// The LECDeviceStorage class encapsulates the storage provided by a device.  A Device can
    /// be connected to one or more session items.  For example, MarkEdge can connect to the same scanner
    /// on its Session/Folder tree in three different locations: 
    ///     1. There are two Sessions (in this example) in the Favorite node, and they each have the Scanner to thus appear as a child; and
    ///     2. The Scanner may appear as a connected device.
    /// If an item is moved from one storage area (i.e. One session) to another, a new LECDevice storage structure is required for 
    /// this copy of the Scanner.
    /// 
    /// Initially, this class can give information about the disk storage available, on-board temp storage,
    /// on-board perm storage, and on-board USB device.  This may expand to include current and category (i.e.
    /// recently accessed) as well.  All will be represented as folders.
    /// 
    /// The main application will use this to populate their Folder Tree UI element with all of the storage available
    /// Including the Sessions folder top-level tree.  For example, the Favorites node will contain Favor1 and Favor2
    /// and each of those items will have a child node for the Scanner, and each of those will have the three speciffic
    /// (Temp, Perm, USB) folders connected to their storage.
    /// 
    /// If they have already been connected to the Device, then the MarkerLib will have connected in that storage mode,
    /// thus the expansion of the tree can then commonly be done with no commands to the hardware.  Common interations
    /// will go somthing like:
    ///     1. User opens up app                                                                        App: calls RefeshDeviceLists
    /// 
    ///     2. Scanner appears in Connected Devices, Device is connected and put into storage mode      App: populate Connected
    ///     
    ///     3. Scanner appears in each session (here Favor1 and Favor2) as separate children, each can with
    ///     one or more storage locations depending on what is available.                               App: call BaseDevice.ConnectDeviceStorage
    ///     
    ///     3a. User expands TEMP storage in Favor1 (first session/child)                               MarkerLib: Connect Session Temp
    ///                                                                                                 App: populate child items for this storage
    ///     3b. User expands Perm storage in Favor1 (first session/child)                               MarkerLib: Connect Perm
    ///                                                                                                 App: populate child items for this storage already connected
    ///     3c. User expands USB Storage in Favor2 (second session/child)                               MarkerLib: Connect USB
    ///                                                                                                 App: populate child items for this storage
    ///                                                                                                 This will work (as afar as MarkerLib can tell) even if the device
    ///                                                                                                 doesn't have a USB host connected, the COMM could time out if so.
    ///                                                                                                 
    /// The ownerStream.streamGlobals class has the knowledge of all the LECDevice available for the MarkerLib.Net.
    /// The stream.StreamSessionItems array has all the session items (like Favor1 and Favor2).  On expansion of the tree
    /// List.StreamSessionItems.Devicelist should have an enty for the scanner.
    /// 
    /// </summary>
    public sealed class LECDeviceStorage : GlobalizedObject
    {
        private BaseDetectedDevice ownerDevice = null;
        private Bitmap displayImage = null;
        private LECFolderLocation folderLocation = LECFolderLocation.None;
        /// <summary>
        /// The defaults are always overwritten by the only constructor, so they matter only if
        /// another constructor is added.
        /// </summary>
        private string displaytext = "Default";
        private string imageKey = "Default";
        /// <summary>
        /// Filled by the device's folder-list handling within this assembly; it stays empty until a
        /// folder list has been received for this storage location.
        /// </summary>
        internal System.Collections.Generic.List<LECDeviceFolders> userFolderList = new System.Collections.Generic.List<LECDeviceFolders>();

        public LECDeviceStorage(BaseDetectedDevice baseDevice, Bitmap image, string text, string key, LECFolderLocation location)
        {
            // The owner device is required by GetAvailableSpace; a null baseDevice is accepted
            // here but a later call for a Perm or USB location would then throw.
            ownerDevice = baseDevice;
            displayImage = image;
            displaytext = text;
            imageKey = key;
            folderLocation = location;

        }

        public override string ToString()
        {
            // Returning the display text lets tree and list controls show this storage node by its
            // label without extra formatting.
            return Text;
        }

        #region Public Properties
        /// <summary>
        /// StreamGlobals creates one device storage item for each available device and storage path.
        /// To some operations, the user may want to know which device this storage belongs to.  This
        /// property links back to the device in globals that this storage node belongs to.
        /// </summary>
        [GlobalizedCategory("CAT1,491"),
        System.ComponentModel.Description("2291"), //Device
        System.ComponentModel.DisplayName("2291"), 
        System.ComponentModel.Browsable(true),
        System.ComponentModel.ReadOnly(true)]
        public BaseDetectedDevice Device
        {
            get { return ownerDevice; }
        }

        /// <summary>
        /// Hidden from the property grid because the location is an internal routing value; Device
        /// is the only property shown for a storage node.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LECFolderLocation Location
        {
            get { return folderLocation; }
        }

        /// <summary>
        /// userFolderList is the list of folders as returned from the Device.  This is thus separate from the
        /// folderFileList property which may either return the user folder list or the current folder's list of
        /// files.  The user folder list is valid when this device has performed base.FolderList_Request and base.FolderList_Complete.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LECDeviceFolders[] UserFolderArray
        {
            get
            {
                // A copy is returned so callers can enumerate it while the device refills
                // userFolderList; changes to the returned array never reach the stored list.
                return userFolderList.ToArray();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Text
        {
            get { return displaytext; }
        }

        [System.ComponentModel.Browsable(false)]
        public Bitmap Image
        {
            get { return displayImage; }
        }

        [System.ComponentModel.Browsable(false)]
        public string Key
        {
            get { return imageKey; }
        }

        /// <summary>
        /// Based on the Location, this will determint the storage space left for this device storage location.
        /// Its primary use is to monitor the USB device, as if the user inserts or removes it, the size will
        /// change.
        /// </summary>
        /// <returns>Free Space Available</returns>
        public uint GetAvailableSpace()
        {
            // Only PermDevice and USBDevice report a figure; every other location, including
            // TempDevice and None, returns 0, so a zero result cannot be read as "storage full"
            // without checking Location first.
            switch (Location)
            {
                // The value is read from the owning device each call rather than cached here, so
                // it reflects the device's last reported free space, which changes when a USB
                // stick is inserted or removed.
                case LECFolderLocation.PermDevice: return Device.FreePermStorage;
                case LECFolderLocation.USBDevice: return Device.FreeUSBStorage;
                default: return 0;
            }
        }
        #endregion
    }
}
