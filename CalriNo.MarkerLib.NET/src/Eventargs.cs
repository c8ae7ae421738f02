using System;

namespace CalriNo.MarkerLib.NET
{
    using System.Collections.Generic;
    using System.IO;
    using CalriNo.LECCommonLib;
    using CalriNo.LECDefinitions;

    /// <summary>
	/// Class to manage callback data for Marker.
	/// </summary>
    public sealed class LECJobEventArgs : EventArgs
    {
        /// <summary>
        /// The notification type raised
        /// </summary>
        public readonly LECJobEventType eventType;
        /// <summary>
        /// array of objects this applies to
        /// </summary>
        public readonly object[] objArray;
        /// <summary>
        /// The parent object, if this is an embedded object
        /// </summary>
        public readonly object parentObject;


        /// <summary>
        /// Whether and how the event was handled
        /// </summary>
        public LECEventResult eventResult = LECEventResult.er_Cancel;


        /// <summary>
        ///  Initialization from the event type notification and array of objects this applies to
        /// </summary>
        /// <param name="eventType">The notification type raised</param>
        /// <param name="objArray">array of objects this applies to</param>
        /// <param name="parentObject">The parent object, if this is an embedded object</param>
        public LECJobEventArgs(LECJobEventType eventType, object[] objArray, object parentObject)
        {
            // Event data is fixed at construction; only eventResult is left writable so a handler
            // can report back.
            this.eventType = eventType;
            this.objArray = objArray;
            this.parentObject = parentObject;
        }

        /// <summary>
        /// Initialization from the event type and the objects, without a parent object
        /// </summary>
        public LECJobEventArgs(LECJobEventType eventType, object[] objArray)
            : this(eventType, objArray, null)
        {
        }
    }

    /// <summary>
    /// Class to manage callback data for the Objects Property Grid Editing, load from Texts or save to Texts.
    /// </summary>
    public sealed class LECPropertyEventArgs : EventArgs
    {
        /// <summary>
        /// array of selected objects
        /// </summary>
        public readonly object[] selectedObjects;

        /// <summary>
        /// The contained property grid class
        /// </summary>
        public readonly object containedProperty;
        /// <summary>
        /// The name of the property 
        /// </summary>
        public readonly string propertyName = "";


        /// <summary>
        /// constructor for initializing the arguments by the caller
        /// </summary>
        /// <param name="selectedObjects">array of controls </param>
        /// <param name="containedProperty">The contained class</param>
        /// <param name="propertyName">property name </param>
        public LECPropertyEventArgs(object[] selectedObjects, object containedProperty, string propertyName)
        {
            // The arrays are stored as given, not copied, so changes the caller makes later show
            // through to handlers.
            this.selectedObjects = selectedObjects;
            this.containedProperty = containedProperty;
            this.propertyName = propertyName;

        }

        /// <summary>
        /// constructor for the selected objects alone, without a contained class or property name
        /// </summary>
        public LECPropertyEventArgs(object[] selectedObjects)
            : this(selectedObjects, null, string.Empty)
        {
        }
    }



    /// <summary>
    /// LECOptionEventArgs class implementation of Options
    /// </summary>
    public sealed class LECOptionEventArgs : EventArgs
    {
        /// <summary>
        /// The Option Type raised
        /// </summary>
        public readonly LECOptionsType type;

        /// <summary>
        /// constructor for initializing the arguments by the caller
        /// </summary>
        /// <param name="type">The Option Type raised</param>
        public LECOptionEventArgs(LECOptionsType type)
        {
            // The option type tells handlers which options were affected.
            this.type = type;
        }
    }


    /// <summary>
    /// Class to manage event data for clipboard events.
    /// </summary>
    public sealed class LECClipboardEventArgs : EventArgs
    {
        /// <summary>
        /// The notification type raised
        /// </summary>
        public readonly LECClipboardEventType eventType;
        /// <summary>
        /// array of objects to paste
        /// </summary>
        public object[] objArray;
        /// <summary>
        /// The parent object, if this is an embedded object
        /// </summary>
        public readonly object parentObject;


        /// <summary>
        /// Whether and how the event was handled
        /// </summary>
        public LECEventResult eventResult = LECEventResult.er_Cancel;


        /// <summary>
        ///  Initialization from the event type notification and array of objects this applies to
        /// </summary>
        /// <param name="eventType">The notification type raised</param>
        /// <param name="objArray">array of objects this applies to</param>
        /// <param name="parentObject">The parent object, if this is an embedded object</param>
        public LECClipboardEventArgs(LECClipboardEventType eventType, object[] objArray, object parentObject)
        {
            // Unlike the job event, objArray here is writable, so a handler may replace the
            // objects to paste.
            this.eventType = eventType;
            this.objArray = objArray;
            this.parentObject = parentObject;
        }

        /// <summary>
        /// Initialization from the event type and the objects, without a parent object
        /// </summary>
        public LECClipboardEventArgs(LECClipboardEventType eventType, object[] objArray)
            : this(eventType, objArray, null)
        {
        }
    }



    /// <summary>
    /// EventArgs class for transformation events
    /// </summary>
    public sealed class LECTransformEventArgs : EventArgs
    {
        /// <summary>
        /// The object to transform
        /// </summary>
        public readonly object obj;
        /// <summary>
        /// The transform type
        /// </summary>
        public readonly TransformMode type;
        /// <summary>
        /// The transformation data of the object, consisting of the center of transformation in mm and the transform amounts. Depends on the transformation <see cref="type"/>.
        /// </summary>
        public readonly object transformData;

        /// <summary>
        /// whether to suppress an undo snapshot
        /// </summary>
        public readonly bool suppressSnapshot;



        /// <summary>
        /// constructor for initializing the transform arguments by the caller
        /// </summary>
        /// <param name="obj">object to transform</param>
        /// <param name="type">transform type</param>
        /// <param name="transformData">transformation data</param>
        /// <param name="suppressSnapshot">suppress undo snapshot</param>
        public LECTransformEventArgs(object obj, TransformMode type, object transformData, bool suppressSnapshot)
        {
            this.obj = obj;
            this.type = type;
            // transformData is untyped; the handler must cast it according to type, and a
            // mismatched pair fails only at that cast.
            this.transformData = transformData;
            // When true, the handler is asked not to record an undo snapshot for this transform.
            this.suppressSnapshot = suppressSnapshot;
        }
    }

    /// <summary>
    /// EventArgs class for a dropped Files events
    /// </summary>
    public sealed class LECDropFilesOnDeviceEventArgs : System.EventArgs
    {
        /// <summary>
        /// target folder
        /// </summary>
        public readonly LECDeviceFolders folder;

        /// <summary>
        /// Files with full path to be dropped in a device
        /// </summary>
        public readonly String[] files;

        /// <summary>
        /// is Overwrite files
        /// </summary>
        public readonly bool overwrite;


        /// <summary>
        ///  dropped files LECEventArgs constructor
        /// </summary>
        /// <param name="folder">target <see cref="LECDeviceFolders"/> folder.</param>
        /// <param name="files">Files with full path to be dropped.</param>
        /// <param name="overwrite">if true, overwrite files </param>
        public LECDropFilesOnDeviceEventArgs(LECDeviceFolders folder, String[] files, bool overwrite)
        {
            // The file paths are passed through as given; nothing here checks that they exist.
            this.folder = folder;
            this.files = files;
            this.overwrite = overwrite;
        }
    }

    /// <summary>
    /// EventArgs class for a dropped Device files on device events
    /// </summary>
    public sealed class LECDropDeviceFilesOnDeviceEventArgs : System.EventArgs
    {

        /// <summary>
        /// source device
        /// </summary>
        public readonly BaseDetectedDevice sourceDevice;

        /// <summary>
        /// source folder <see cref="LECFolderLocation"/>.
        /// </summary>
        public readonly LECFolderLocation sourceFolder=LECFolderLocation.DisketteDrive_C; 

        /// <summary>
        /// target folder <see cref="LECDeviceFolders"/>.
        /// </summary>
        public readonly LECDeviceFolders targetFolder;

        /// <summary>
        /// Files with full path to be dropped in a device
        /// </summary>
        public readonly List<String> files;

        /// <summary>
        /// is Overwrite files
        /// </summary>
        public readonly bool overwrite;


        /// <summary>
        ///  dropped files LECEventArgs constructor
        /// </summary>
        /// <param name="sourceDevice">Device that transferred the files <see cref="BaseDetectedDevice"/>.</param> 
        /// <param name="sourceFolder">source <see cref="LECFolderLocation"/> folder.</param>
        /// <param name="targetFolder">target <see cref="LECDeviceFolders"/> folder.</param>
        /// <param name="files">Files with full path to be dropped.</param>
        /// <param name="overwrite">is Overwrite files</param>
        public LECDropDeviceFilesOnDeviceEventArgs(BaseDetectedDevice sourceDevice, LECFolderLocation sourceFolder, LECDeviceFolders targetFolder, List<String> files, bool overwrite)
        {
            this.sourceDevice = sourceDevice;
            // The field initializer is always overwritten here, so it only shows the default a
            // caller would typically pass.
            this.sourceFolder = sourceFolder;
            this.targetFolder = targetFolder;
            // The list is shared with the caller, so adding to or removing from it after raising
            // the event changes what handlers see.
            this.files = files;
            this.overwrite = overwrite;
        }
    }


    /// <summary>
    /// EventArgs class for a dragged Files events
    /// </summary>
    public sealed class DeviceFilesEventArgs : System.EventArgs
    {
        /// <summary>
        /// Device that received the files
        /// </summary>
        public readonly BaseDetectedDevice sourceDevice;

        /// <summary>
        /// source folder
        /// </summary>
        public readonly LECFolderLocation sourceFolder=LECFolderLocation.DisketteDrive_C;

        /// <summary>
        /// Files path of device
        /// </summary>
        public readonly string filePath=string.Empty;

        /// <summary>
        /// Files of device
        /// </summary>
        public readonly List<string> files;

        

        /// <summary>
        ///  dragged files LECEventArgs constructor
        /// </summary>
        /// <param name="sourceDevice">Device that received the files <see cref="BaseDetectedDevice"/>.</param> 
        /// <param name="sourceFolder">source <see cref="LECFolderLocation"/> folder.</param>
        /// <param name="filePath">Files with full path dragged.</param>
        /// <param name="files">Files with name</param>
        public DeviceFilesEventArgs(BaseDetectedDevice sourceDevice, LECFolderLocation sourceFolder, string filePath, List<string> files)
        {
            this.sourceDevice = sourceDevice;
            this.sourceFolder = sourceFolder;
            // Both the folder path and the file names are kept, so handlers can build full paths
            // from them.
            this.filePath = filePath;
            this.files = files;
        }
    }

    /// <summary>
    /// EventArgs class for a PC File  events
    /// </summary>
    public sealed class PCFilesEventArgs : System.EventArgs
    {
        /// <summary>
        /// Files to open/download in the device
        /// </summary>
        public readonly String[] files;

      

        /// <summary>
        ///  files LECEventArgs constructor
        /// </summary>
        /// <param name="files">Files</param>
        public PCFilesEventArgs(String[] files)
        {
            this.files = files;
        }
    }


    /// <summary>
    /// EventArgs class to manage a Broadcast  events
    /// </summary>
    public sealed class LECBroadcastEventArgs : System.EventArgs
    {
        /// <summary>
        /// sender
        /// </summary>
        public readonly BaseDetectedDevice sender;

        /// <summary>
        /// whether the broadcast is invalid
        /// </summary>
        public readonly bool invalid;



        /// <summary>
        /// invalid tells handlers whether the broadcast from this sender can be used.
        /// </summary>
        public LECBroadcastEventArgs(BaseDetectedDevice sender, bool invalid)

        {
            // The sender is the device that broadcast, separate from the object that raises the
            // event.
            this.sender= sender;
            this.invalid = invalid;
        }
    }
}
