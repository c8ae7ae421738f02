/*
 * Shows detected devices in a tree view and turns mouse and drag-and-drop actions on the tree into
 * library calls and events. StartListening subscribes to the library's detection and
 * network-change events. Each detection arrives in OnBroadcastNotification, which records the
 * device in localDeviceList and then creates its node, or refreshes its state, on the UI thread
 * through BeginInvoke. Reset runs at start and on every network change: it clears that list,
 * rebuilds the tree down to the PC node and requests the device list again. Node images are
 * registered lazily in one image list by string key, and each node's Tag holds the object it
 * shows, which selection, tooltips and drop handling read back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using LecDefs = CalriNo.LECDefinitions;
using LecCommonLib = CalriNo.LECCommonLib;
using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// User control hosting one DbTreeView docked to fill it. Top-level nodes are the PC node,
	/// holding non-network devices, and one node per network adapter, holding Ethernet, EVRARIA_SC1
	/// and ObreRen devices; below a device come its storages and their folders.
	/// </summary>
	public sealed class DeviceListener : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set once by ReleaseResources so that a second call does not unsubscribe again; nothing
		/// resets it.
		/// </summary>
		private bool resourcesReleased;

		/// <summary>
		/// Top-level node tagged with computerInfo; it is recreated on each tree rebuild, and
		/// AddNewDeviceNode creates it on demand while it is still null.
		/// </summary>
		private TreeNode rootPCNode;
		/// <summary>
		/// Top-level adapter nodes, searched by adapter name in GetAdapterNode; the list is cleared
		/// together with the tree, so it never refers to removed nodes.
		/// </summary>
		private List<TreeNode> adapterList = new List<TreeNode>();

		private ImageList imageListSystem;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Tag of the node under the last mouse-down, or null for empty space; ChangeSelection
		/// publishes it on mouse-up.
		/// </summary>
		private object selectedObject;
		private TreeNode selectedNode;
		public delegate void DropFilesOnDeviceEventHandler(object sender, LECDropFilesOnDeviceEventArgs e);
		/// <summary>
		/// Backing field of OnDropFilesOnDevice; it is null while nobody is subscribed, so each
		/// raise checks it first.
		/// </summary>
		private DropFilesOnDeviceEventHandler DropFilesOnDevice;
		public delegate void DropDeviceFilesOnDeviceEventHandler(object sender, LECDropDeviceFilesOnDeviceEventArgs e);
		private DropDeviceFilesOnDeviceEventHandler DropDeviceFilesOnDevice;
		private LECLibrary.MouseDownEventHandler MouseDownNotification;
		private LECLibrary.MouseUpEventHandler MouseUpNotification;

		private DbTreeView treeView;
		private System.Windows.Forms.ToolTip toolTip;
		private NetworkInfo networkInfo = new NetworkInfo();
		private ComputerInfo computerInfo = new ComputerInfo();

		/// <summary>
		/// Every read and write of this list takes a lock on the list itself, because
		/// OnBroadcastNotification and Reset may run off the UI thread, as their InvokeRequired
		/// checks allow.
		/// </summary>
		private List<BaseDetectedDevice> localDeviceList = new List<BaseDetectedDevice>(); // list holds all successful detected devices (with LEC license)

		public DeviceListener()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// SetStyle is protected on Control, so it is called through reflection to turn on
			// double buffering for the contained tree view, which reduces flicker when nodes and
			// images are redrawn.
			System.Reflection.MethodInfo method = typeof(Control).GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			object[] parameters = new object[] { ControlStyles.OptimizedDoubleBuffer, true };
			method.Invoke(treeView, parameters);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (!IsHandleCreated)
			{
				CreateHandle();//需要建立底层窗口才能Invoke,对于一个位置的Dialog而言,可以在显示前强制建立控件的底层窗口
			}
		}

		#region  Event -> OnDropFilesOnDevice

		public event DropFilesOnDeviceEventHandler OnDropFilesOnDevice
		{
			// Synchronized on an instance accessor locks this listener, so concurrent add and
			// remove calls cannot lose a handler while the delegate is rebuilt with Combine or
			// Remove. The same pattern backs the three events below.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				DropFilesOnDevice = (DropFilesOnDeviceEventHandler)System.Delegate.Combine(DropFilesOnDevice, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				DropFilesOnDevice = (DropFilesOnDeviceEventHandler)System.Delegate.Remove(DropFilesOnDevice, value);
			}
		}

		#endregion

		#region  Event -> OnDropDeviceFilesOnDevice

		public event DropDeviceFilesOnDeviceEventHandler OnDropDeviceFilesOnDevice
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				DropDeviceFilesOnDevice = (DropDeviceFilesOnDeviceEventHandler)System.Delegate.Combine(DropDeviceFilesOnDevice, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				DropDeviceFilesOnDevice = (DropDeviceFilesOnDeviceEventHandler)System.Delegate.Remove(DropDeviceFilesOnDevice, value);
			}
		}

		#endregion

		#region  Event -> DeviceListenerMouseDown

		public event LECLibrary.MouseDownEventHandler DeviceListenerMouseDown
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				MouseDownNotification = (LECLibrary.MouseDownEventHandler)System.Delegate.Combine(MouseDownNotification, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				MouseDownNotification = (LECLibrary.MouseDownEventHandler)System.Delegate.Remove(MouseDownNotification, value);
			}
		}

		#endregion

		#region  Event -> DeviceListenerMouseUp

		public event LECLibrary.MouseUpEventHandler DeviceListenerMouseUp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				MouseUpNotification = (LECLibrary.MouseUpEventHandler)System.Delegate.Combine(MouseUpNotification, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				MouseUpNotification = (LECLibrary.MouseUpEventHandler)System.Delegate.Remove(MouseUpNotification, value);
			}
		}

		#endregion

		#region LocalizeStrings
		public void LocalizeStrings()
		{

		}
		#endregion

		#region StartListening
		/// <summary>
		/// The handlers are attached before Reset, so detection events raised in response to its
		/// device-list request are not missed. Calling this twice attaches each handler twice.
		/// </summary>
		public void StartListening()
		{
			// register events
			LECLibrary.Instance.OnDetectionEvent += OnBroadcastNotification;
			LECLibrary.Instance.OnNetworkChangeEvent += NetworkAvailabilityChanged;

			// initialize local data base
			Reset();
		}
		#endregion

		#region ReleaseResources
		/// <summary>
		/// Detaches the two library handlers at most once. Dispose does not call this, so the owner
		/// must; otherwise the library singleton keeps a reference to this control and keeps
		/// calling into it.
		/// </summary>
		internal void ReleaseResources()
		{
			if (!resourcesReleased)
			{
				resourcesReleased = true;
				LECLibrary.Instance.OnDetectionEvent -= OnBroadcastNotification;
				LECLibrary.Instance.OnNetworkChangeEvent -= NetworkAvailabilityChanged;
			}
		}
		#endregion

		#region Local DataBase
		/// <summary>
		/// The list is cleared under its lock. The tree rebuild is posted with BeginInvoke when
		/// needed, and add requests posted later queue behind it, so devices reported after the
		/// request land in the fresh tree. If the parent form has no handle, the rebuild is skipped
		/// and the old nodes stay.
		/// </summary>
		public void Reset()
		{
			lock (localDeviceList)
			{
				localDeviceList.Clear();
			}
			OnInitializeTreeView();
			LECLibrary.Instance.RequestDetectedDeviceList();
		}
		#endregion

		#region Get Status Image Index
		/// <summary>
		/// Maps the connection state, then the device type, to an image key, registering the
		/// resource bitmap under that key on first use. treeView.ImageList is imageListSystem
		/// itself, so an image added to one is found by the lookup on the other. Example: the first
		/// Connected Ethernet device finds "lecethernetdeviceconnected" missing (-1) and adds it;
		/// if the list held 3 images, the method returns index 3, and later calls return 3
		/// directly. Combinations with no branch, such as a PCIe board in NotSupported or a binary
		/// file in InStandBy, fall through and return 0.
		/// </summary>
		private int GetStateImageIndex(BaseDetectedDevice device)
		{
			switch (device.StateCode)
			{
				case LecDefs.ConnectionStatus.ViewingFile:
					// Binary and text file entries have their own viewing images and are checked
					// before the device types.
					if (device is DetectedDeviceBinaryFile)
					{
						if (treeView.ImageList.Images.IndexOfKey("binaryfile") == -1)
						{
							imageListSystem.Images.Add("binaryfile", Resources.binaryfile);
						}
						return treeView.ImageList.Images.IndexOfKey("binaryfile");
					}
					else if (device is DetectedDeviceTextFile)
					{
						if (treeView.ImageList.Images.IndexOfKey("textfile") == -1)
						{
							imageListSystem.Images.Add("textfile", Resources.textfile);
						}
						return treeView.ImageList.Images.IndexOfKey("textfile");
					}
					else
					{
						// In this state an Ethernet device shows the error image when its license
						// is Invalid, and the plain device image otherwise.
						if (device is DetectedDeviceEthernet)
						{
							if (device.DeviceLicense == LecCommonLib.LECLicenseVersion.Invalid)
							{
								if (treeView.ImageList.Images.IndexOfKey("lecdeviceerror") == -1)
								{
									imageListSystem.Images.Add("lecdeviceerror", Resources.lecdeviceerror);
								}
								return treeView.ImageList.Images.IndexOfKey("lecdeviceerror");
							}
							else
							{
								if (treeView.ImageList.Images.IndexOfKey("lecdevice") == -1)
								{
									imageListSystem.Images.Add("lecdevice", Resources.lecdevice);
								}
								return treeView.ImageList.Images.IndexOfKey("lecdevice");
							}
						}
						else if (device is DetectedDevicePCIe)
						{
							if (treeView.ImageList.Images.IndexOfKey("pciboard") == -1)
							{
								imageListSystem.Images.Add("pciboard", Resources.pciboard);
							}
							return treeView.ImageList.Images.IndexOfKey("pciboard");
						}
						else if (device is DetectedDeviceUSB)
						{
							if (treeView.ImageList.Images.IndexOfKey("usbdevice") == -1)
							{
								imageListSystem.Images.Add("usbdevice", Resources.usb);
							}
							return treeView.ImageList.Images.IndexOfKey("usbdevice");
						}
						else if (device is DetectedDeviceEVRARIA_SC1)
						{
							if (treeView.ImageList.Images.IndexOfKey("ipgavailable") == -1)
							{
								imageListSystem.Images.Add("ipgavailable", Resources.ipgavailable);
							}
							return treeView.ImageList.Images.IndexOfKey("ipgavailable");
						}
						else if(device is DetectedDeviceObreRen)
						{
							if(treeView.ImageList.Images.IndexOfKey("ObreRen") == -1)
							{
								imageListSystem.Images.Add("ObreRen", Resources.ObreRen);
							}
							return treeView.ImageList.Images.IndexOfKey("ObreRen");
						}
					}
					break;
				// These two states share images. USB devices use the same "usbdevice" image here
				// as when viewing or connected, so their icon does not change between these
				// states.
				case LecDefs.ConnectionStatus.InStandBy:
				case LecDefs.ConnectionStatus.InBrowse:
					if (device is DetectedDeviceEthernet)
					{
						if (treeView.ImageList.Images.IndexOfKey("lecdevicelocked") == -1)
						{
							imageListSystem.Images.Add("lecdevicelocked", Resources.lecdevicelocked);
						}
						return treeView.ImageList.Images.IndexOfKey("lecdevicelocked");
					}
					else if (device is DetectedDevicePCIe)
					{
						if (treeView.ImageList.Images.IndexOfKey("pciboardlocked") == -1)
						{
							imageListSystem.Images.Add("pciboardlocked", Resources.pciboardlocked);
						}
						return treeView.ImageList.Images.IndexOfKey("pciboardlocked");
					}
					else if (device is DetectedDeviceUSB)
					{
						if (treeView.ImageList.Images.IndexOfKey("usbdevice") == -1)
						{
							imageListSystem.Images.Add("usbdevice", Resources.usb);
						}
						return treeView.ImageList.Images.IndexOfKey("usbdevice");
					}
					else if (device is DetectedDeviceEVRARIA_SC1)
					{
						if (treeView.ImageList.Images.IndexOfKey("ipgbusy") == -1)
						{
							imageListSystem.Images.Add("ipgbusy", Resources.ipgbusy);
						}
						return treeView.ImageList.Images.IndexOfKey("ipgbusy");
					}
					else if(device is DetectedDeviceObreRen)
					{
						if (treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable") == -1)
						{
							imageListSystem.Images.Add("ObreRenNotAvailable", Resources.ObreRenNotAvailable);
						}
						return treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable");
					}
					break;
				case LecDefs.ConnectionStatus.Connected:
					if (device is DetectedDeviceBinaryFile)
					{
						if (treeView.ImageList.Images.IndexOfKey("binaryfilelocked") == -1)
						{
							imageListSystem.Images.Add("binaryfilelocked", Resources.binaryfilelocked);
						}
						return treeView.ImageList.Images.IndexOfKey("binaryfilelocked");
					}
					else if (device is DetectedDeviceTextFile)
					{
						if (treeView.ImageList.Images.IndexOfKey("textfilelocked") == -1)
						{
							imageListSystem.Images.Add("textfilelocked", Resources.textfilelocked);
						}
						return treeView.ImageList.Images.IndexOfKey("textfilelocked");
					}
					else
					{
						if (device is DetectedDeviceEthernet)
						{
							if (treeView.ImageList.Images.IndexOfKey("lecethernetdeviceconnected") == -1)
							{
								imageListSystem.Images.Add("lecethernetdeviceconnected", Resources.lecethernetdeviceconnected);
							}
							return treeView.ImageList.Images.IndexOfKey("lecethernetdeviceconnected");
						}
						else if (device is DetectedDevicePCIe)
						{
							if (treeView.ImageList.Images.IndexOfKey("pciboardconnected") == -1)
							{
								imageListSystem.Images.Add("pciboardconnected", Resources.pciboardconnected);
							}
							return treeView.ImageList.Images.IndexOfKey("pciboardconnected");
						}
						else if (device is DetectedDeviceUSB)
						{
							if (treeView.ImageList.Images.IndexOfKey("usbdevice") == -1)
							{
								imageListSystem.Images.Add("usbdevice", Resources.usb);
							}
							return treeView.ImageList.Images.IndexOfKey("usbdevice");
						}
						else if (device is DetectedDeviceEVRARIA_SC1)
						{
							if (treeView.ImageList.Images.IndexOfKey("ipgconnected") == -1)
							{
								imageListSystem.Images.Add("ipgconnected", Resources.ipgconnected);
							}
							return treeView.ImageList.Images.IndexOfKey("ipgconnected");
						}
						else if(device is DetectedDeviceObreRen)
						{
							if(treeView.ImageList.Images.IndexOfKey("ObreRenInUse") == -1)
							{
								imageListSystem.Images.Add("ObreRenInUse", Resources.ObreRenInUse);
							}
							return treeView.ImageList.Images.IndexOfKey("ObreRenInUse");
						}
					}
					break;
				case LecDefs.ConnectionStatus.NotSupported:
				case LecDefs.ConnectionStatus.Tasking:
					if (device is DetectedDeviceEthernet)
					{
						if (treeView.ImageList.Images.IndexOfKey("lecdeviceerror") == -1)
						{
							imageListSystem.Images.Add("lecdeviceerror", Resources.lecdeviceerror);
						}
						return treeView.ImageList.Images.IndexOfKey("lecdeviceerror");
					}
					else if (device is DetectedDeviceUSB)
					{
						if (treeView.ImageList.Images.IndexOfKey("usbdeviceerror") == -1)
						{
							imageListSystem.Images.Add("usbdeviceerror", Resources.usberror);
						}
						return treeView.ImageList.Images.IndexOfKey("usbdeviceerror");
					}
					else if (device is DetectedDeviceEVRARIA_SC1)
					{
						if (treeView.ImageList.Images.IndexOfKey("ipgnotavailable") == -1)
						{
							imageListSystem.Images.Add("ipgnotavailable", Resources.ipgnotavailable);
						}
						return treeView.ImageList.Images.IndexOfKey("ipgnotavailable");
					}
					else if(device is DetectedDeviceObreRen)
					{
						if (treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable") == -1)
						{
							imageListSystem.Images.Add("ObreRenNotAvailable", Resources.ObreRenNotAvailable);
						}
						return treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable");
					}
					break;
				// The local I/O states choose one image regardless of device type.
				case LecDefs.ConnectionStatus.LocalIO:
					if (treeView.ImageList.Images.IndexOfKey("lecdevicelocalio") == -1)
					{
						imageListSystem.Images.Add("lecdevicelocalio", Resources.lecdevicelocalio);
					}
					return treeView.ImageList.Images.IndexOfKey("lecdevicelocalio");
				case LecDefs.ConnectionStatus.LocalIOLoad:
					if (treeView.ImageList.Images.IndexOfKey("lecdevicelocalioload") == -1)
					{
						imageListSystem.Images.Add("lecdevicelocalioload", Resources.lecdevicelocalioload);
					}
					return treeView.ImageList.Images.IndexOfKey("lecdevicelocalioload");
				// These four states map to one warning image for every device type.
				case LecDefs.ConnectionStatus.Reconnecting:
				case LecDefs.ConnectionStatus.DeviceHasError:
				case LecDefs.ConnectionStatus.NoHardware:
				case LecDefs.ConnectionStatus.ConnectionHasError:
					if (treeView.ImageList.Images.IndexOfKey("lecdevicewarning") == -1)
					{
						imageListSystem.Images.Add("lecdevicewarning", Resources.lecdevicewarning);
					}
					return treeView.ImageList.Images.IndexOfKey("lecdevicewarning");
				// WrongSysConfig and DeviceIsReleasing share this branch with any state not listed
				// above. PCIe boards and file entries have no case here, so they get 0.
				case LecDefs.ConnectionStatus.WrongSysConfig:
				case LecDefs.ConnectionStatus.DeviceIsReleasing:
				default:
					if (device is DetectedDeviceEthernet)
					{
						if (treeView.ImageList.Images.IndexOfKey("lecdevicenotavailable") == -1)
						{
							imageListSystem.Images.Add("lecdevicenotavailable", Resources.lecdevicenotavailable);
						}
						return treeView.ImageList.Images.IndexOfKey("lecdevicenotavailable");
					}
					else if (device is DetectedDeviceUSB)
					{
						if (treeView.ImageList.Images.IndexOfKey("usbdevicenotavailable") == -1)
						{
							imageListSystem.Images.Add("usbdevicenotavailable", Resources.usbnotavailable);
						}
						return treeView.ImageList.Images.IndexOfKey("usbdevicenotavailable");
					}
					else if (device is DetectedDeviceEVRARIA_SC1)
					{
						if (treeView.ImageList.Images.IndexOfKey("ipgnotavailable") == -1)
						{
							imageListSystem.Images.Add("ipgnotavailable", Resources.ipgnotavailable);
						}
						return treeView.ImageList.Images.IndexOfKey("ipgnotavailable");
					}
					else if(device is DetectedDeviceObreRen)
					{
						if(treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable") == -1)
						{
							imageListSystem.Images.Add("ObreRenNotAvailable", Resources.ObreRenNotAvailable);
						}
						return treeView.ImageList.Images.IndexOfKey("ObreRenNotAvailable");
					}
					break;
			}
			// Reached only through a break, when no branch matched the device type; index 0 is
			// whichever image was added to the list first.
			return 0;
		}
		#endregion

		#region Get Device Child Node Image Index
		/// <summary>
		/// The first bitmap registered under a key wins. A later call with the same key but a
		/// different image returns the existing index and ignores the new bitmap.
		/// </summary>
		private int GetDeviceChildNodeImageIndex(Bitmap image, string imageKey)
		{
			if (treeView.ImageList.Images.IndexOfKey(imageKey) == -1)
			{
				imageListSystem.Images.Add(imageKey, image);
			}
			return treeView.ImageList.Images.IndexOfKey(imageKey);
		}
		#endregion

		#region OnInitializeTreeView
		private delegate void ClearAllDevicesHandler();
		/// <summary>
		/// Returns without rebuilding when the control has no parent form or that form has no
		/// handle yet, because BeginInvoke needs a window handle. Off the UI thread the rebuild is
		/// posted and not waited for.
		/// </summary>
		private void OnInitializeTreeView()
		{
			if (ParentForm == null)
				return;
			
			if (!ParentForm.IsHandleCreated)
				return;

			if (ParentForm.InvokeRequired)
			{
				BeginInvoke(new InitTreeViewHandler(Invoke_InitializeTreeView));
			}
			else
			{
				Invoke_InitializeTreeView();
			}
		}
		private delegate void InitTreeViewHandler();
		private void Invoke_InitializeTreeView()
		{
			// Clears every node and the adapter cache, then adds the PC node as the only top-level
			// node; device nodes come back only as detections arrive again. BeginUpdate and
			// EndUpdate batch the redraw.
			treeView.BeginUpdate();

			treeView.Nodes.Clear();
			adapterList.Clear();
			rootPCNode = null;

			rootPCNode = new TreeNode(computerInfo.ToString(), GetRootNodeImageIndex(RootNodeType.PC), GetRootNodeImageIndex(RootNodeType.PC));
			rootPCNode.Tag = computerInfo;
			treeView.Nodes.Add(rootPCNode);
			controlsutil.UpdateNodeFontStyle(treeView, rootPCNode, FontStyle.Regular, System.Drawing.Color.Black);

			treeView.EndUpdate();
		}
		#endregion

		#region ChangeSelection
		/// <summary>
		/// The tree never shows a native selection, so the chosen node is marked by font style
		/// instead. A null selection sends OnDeselectAll with a one-element array holding null and
		/// returns without restyling any node.
		/// </summary>
		private void ChangeSelection()
		{
			if (selectedObject == null)
			{
				LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnDeselectAll, new object[1], this));
				return;
			}
			treeView.BeginUpdate();
			controlsutil.SetNodeToStyleByTag(treeView, selectedObject, FontStyle.Bold, FontStyle.Regular);
			treeView.EndUpdate();

			// The library is told of the selection twice: once as a job event and once for the
			// property inspector.
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnSelect, new object[] { selectedObject }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { selectedObject });
		}
		#endregion

		#region GetRootNodeImageIndex
		private enum RootNodeType { Network, PC }
		/// <summary>
		/// Uses the same lazy registration as GetStateImageIndex. The trailing -1 is reachable only
		/// for a value outside the two enum members.
		/// </summary>
		private int GetRootNodeImageIndex(RootNodeType nodeType)
		{
			switch (nodeType)
			{
				case RootNodeType.Network:
					if (treeView.ImageList.Images.IndexOfKey("network") == -1)
					{
						imageListSystem.Images.Add("network", Resources.network);
					}
					return treeView.ImageList.Images.IndexOfKey("network");
				case RootNodeType.PC:
					if (treeView.ImageList.Images.IndexOfKey("pc") == -1)
					{
						imageListSystem.Images.Add("pc", Resources.pc);
					}
					return treeView.ImageList.Images.IndexOfKey("pc");
			}
			return -1;
		}
		#endregion

		#region OnUpdateDeviceState
		private delegate void ChangeDeviceStateHandler(TreeNode node, BaseDetectedDevice baseDevice);
		/// <summary>
		/// Marshaling wrapper. The parameter array order (node, device) must match the
		/// ChangeDeviceStateHandler signature, or the posted call fails at run time.
		/// </summary>
		private void OnUpdateDeviceState(TreeNode node, BaseDetectedDevice baseDevice)
		{
			if (ParentForm == null)
				return;

			if (!ParentForm.IsHandleCreated)
				return;

			if (ParentForm.InvokeRequired)
			{
				object[] parameters = new object[2];
				parameters[0] = node;
				parameters[1] = baseDevice;

				BeginInvoke(new ChangeDeviceStateHandler(Invoke_OnUpdateDeviceState), parameters);
			}
			else
			{
				Invoke_OnUpdateDeviceState(node, baseDevice);
			}
		}
		/// <summary>
		/// Every device type gets its node's state image and text refreshed. Only Ethernet devices
		/// also have their external storage subtree brought in line with the device's current
		/// storage list.
		/// </summary>
		private void Invoke_OnUpdateDeviceState(TreeNode node, BaseDetectedDevice baseDevice)
		{
			controlsutil.UpdateNodeStateImage(treeView, node, GetStateImageIndex(baseDevice), baseDevice.FriendlyName);

			if (baseDevice is DetectedDeviceEthernet)
			{
				treeView.BeginUpdate();
				
				//遍历baseDevice下存储器列表
				LECDeviceStorage storageDevice = null;
				// Only the first storage located in ExternalStorage is considered; other storage
				// nodes added by AddNewDeviceNode are left as they are.
				foreach (LECDeviceStorage storageNode in baseDevice.UserStorageArray)
				{
					if (storageNode.Location == LecDefs.LECFolderLocation.ExternalStorage)
					{
						storageDevice = storageNode;
						break;
					}
				}
				
				//遍历当前程序虚拟树已添加存储器节点列表
				TreeNode deviceNode = null;
				// The matching child node is found by its Tag, which is the storage object the
				// node was built from.
				foreach (TreeNode deviceChildNode in node.Nodes)
				{
					if (deviceChildNode.Tag is LECDeviceStorage &&
						(deviceChildNode.Tag as LECDeviceStorage).Location == LecDefs.LECFolderLocation.ExternalStorage)
					{
						deviceNode = deviceChildNode;
						break;
					}
				}

				//无存储器:
				//a ->device 无,deviceNode null;
				//b ->device 有,deviceNode null;
				if (storageDevice == null || storageDevice.UserFolderArray.Length == 0)
				{
					if (deviceNode != null) //如果deviceNode已添加，则从Node节点中移除;如果deviceNode并未添加,则直接结束.
					{
						node.Nodes.Remove(deviceNode);
					}
					// EndUpdate must run on this early return too, because BeginUpdate was already
					// called; without it the tree would stop redrawing.
					treeView.EndUpdate();
					return;
				}

				//有存储器:
				//a ->device 有,deviceNode null;
				//b ->device 有,deviceNode 有;
				int imagkeyindex = -1;
				// Example: the device's external storage now lists 3 folders and the existing node
				// holds 2 folder children. The node is kept, its 2 children are cleared and 3 are
				// rebuilt. If no node existed, one is created first.
				if (deviceNode == null)
				{
					imagkeyindex = GetDeviceChildNodeImageIndex(storageDevice.Image, storageDevice.Key);
					deviceNode = new TreeNode(storageDevice.Text, imagkeyindex, imagkeyindex);
					deviceNode.Tag = storageDevice;
					node.Nodes.Add(deviceNode);
					controlsutil.UpdateNodeFontStyle(treeView, deviceNode, FontStyle.Regular, System.Drawing.Color.Black);
				}
				// Folder children are always rebuilt rather than compared, so the expanded state
				// of nodes below this one is lost on each refresh.
				deviceNode.Nodes.Clear();

				//存储器包含folder
				foreach (LECDeviceFolders folderNode in storageDevice.UserFolderArray)
				{
					imagkeyindex = GetDeviceChildNodeImageIndex(folderNode.Image, folderNode.Key);
					TreeNode folderChildNode = new TreeNode(folderNode.Text, imagkeyindex, imagkeyindex);
					folderChildNode.Tag = folderNode;
					deviceNode.Nodes.Add(folderChildNode);
					controlsutil.UpdateNodeFontStyle(treeView, folderChildNode, FontStyle.Regular, System.Drawing.Color.Black);
				}
				treeView.EndUpdate();
			}
		}
		#endregion

		#region OnAddNewDeviceNode
		private delegate void AddDeviceNodeHandler(BaseDetectedDevice baseDevice);
		/// <summary>
		/// Same marshaling as OnUpdateDeviceState: off the UI thread the add is posted, otherwise
		/// it runs at once. The add is dropped when the parent form has no handle.
		/// </summary>
		private void OnAddNewDeviceNode(BaseDetectedDevice baseDevice)
		{
			if (ParentForm == null)
				return;

			if (!ParentForm.IsHandleCreated)
				return;

			if (ParentForm.InvokeRequired)
			{
				object[] paramaters = new object[1];
				paramaters[0] = baseDevice;

				BeginInvoke(new AddDeviceNodeHandler(AddNewDeviceNode), paramaters);
			}
			else
			{
				AddNewDeviceNode(baseDevice);
			}
		}
		/// <summary>
		/// Builds the device node plus its full storage and folder subtree. GetStateImageIndex is
		/// called twice, once for the image and once for the selected image; the first call may
		/// register the image, and the second only looks it up.
		/// </summary>
		private void AddNewDeviceNode(BaseDetectedDevice baseDevice)
		{
            //管理根节点下资源(device)
			TreeNode deviceNode = new TreeNode(baseDevice.FriendlyName, GetStateImageIndex(baseDevice), GetStateImageIndex(baseDevice));
			deviceNode.Tag = baseDevice;

			treeView.BeginUpdate();

			// Ethernet, EVRARIA_SC1 and ObreRen devices go under an adapter node at the top level.
			// All others go under the PC node.
			if (baseDevice is DetectedDeviceEthernet || baseDevice is DetectedDeviceEVRARIA_SC1 || baseDevice is DetectedDeviceObreRen)
			{
				// GetAdapterNode reuses or creates the top-level node for the device's adapter
				// name, so devices on the same adapter share one parent.
				TreeNode adapterNode = GetAdapterNode(baseDevice);
				adapterNode.Nodes.Add(deviceNode);
				adapterNode.Expand();
			}
			else
			{
				// rootPCNode is normally set by the tree rebuild. If that was skipped because the
				// parent form had no handle, the PC node is created here.
				if (rootPCNode == null)
				{
					rootPCNode = new TreeNode(computerInfo.ToString(), GetRootNodeImageIndex(RootNodeType.PC), GetRootNodeImageIndex(RootNodeType.PC));
					rootPCNode.Tag = computerInfo;
					treeView.Nodes.Add(rootPCNode);
					controlsutil.UpdateNodeFontStyle(treeView, rootPCNode, FontStyle.Regular, System.Drawing.Color.Black);
				}
				rootPCNode.Nodes.Add(deviceNode);
				rootPCNode.Expand();
			}
			controlsutil.UpdateNodeFontStyle(treeView, deviceNode, FontStyle.Regular, System.Drawing.Color.Black);

            //管理device下存储器、文件夹
			int imagkeyindex = -1;

			//遍历device下存储器
            foreach (LECDeviceStorage storageNode in baseDevice.UserStorageArray)
			{
				// Unlike the refresh path, this adds every storage the device reports, each with
				// all its folders.
				imagkeyindex = GetDeviceChildNodeImageIndex(storageNode.Image, storageNode.Key);
				TreeNode deviceChildNode = new TreeNode(storageNode.Text, imagkeyindex, imagkeyindex);
				deviceChildNode.Tag = storageNode;
				deviceNode.Nodes.Add(deviceChildNode);
				controlsutil.UpdateNodeFontStyle(treeView, deviceChildNode, FontStyle.Regular, System.Drawing.Color.Black);

                //遍历存储器下的文件夹
                foreach (LECDeviceFolders folderNode in storageNode.UserFolderArray)
				{
					imagkeyindex = GetDeviceChildNodeImageIndex(folderNode.Image, folderNode.Key);
					TreeNode folderChildNode = new TreeNode(folderNode.Text, imagkeyindex, imagkeyindex);
					folderChildNode.Tag = folderNode;
					deviceChildNode.Nodes.Add(folderChildNode);
					controlsutil.UpdateNodeFontStyle(treeView, folderChildNode, FontStyle.Regular, System.Drawing.Color.Black);
				}
			}
			treeView.EndUpdate();
		}
		#endregion

		#region CopyFilesBetweenDevices
		/// <summary>
		/// Collects file names from the dragged list, skipping any entry that is not an
		/// LECDeviceFile. The source device and location come from the last file seen, so the event
		/// reports that one source for all names. With no file entries, the event still fires with
		/// a null device, location None and an empty name list.
		/// </summary>
		private void CopyFilesBetweenDevices(LECDeviceFolders targetFolder, List<object> deviceFiles, bool overwrite)
		{
			List<string> filenames = new List<string>();
			LECDeviceFile sourceFile = null;
			BaseDetectedDevice sourceDevice = null;
			LecDefs.LECFolderLocation sourceLocation = LecDefs.LECFolderLocation.None;
			foreach (object o in deviceFiles)
			{
				if (o is LECDeviceFile)
				{
					sourceFile = o as LECDeviceFile;
					filenames.Add(sourceFile.FileName);
					sourceDevice = sourceFile.Device;
					sourceLocation = sourceFile.Location;
				}
			}
			if (DropDeviceFilesOnDevice != null)
			{
				DropDeviceFilesOnDevice(this, new LECDropDeviceFilesOnDeviceEventArgs(sourceDevice, sourceLocation, targetFolder, filenames, overwrite));
			}
		}

		#endregion

		#region GetAdapterNode
		/// <summary>
		/// Finds the adapter node by an exact, case-sensitive name match against the NetworkInfo
		/// tags in adapterList, or creates one. Example: two Ethernet devices reporting the same
		/// AdapterFriendlyName share one node, while names that differ only in case get two nodes.
		/// </summary>
		private TreeNode GetAdapterNode(BaseDetectedDevice baseDevice)
		{
			string adapterFriendlyName = string.Empty;
			if (baseDevice is DetectedDeviceEthernet)
			{
				adapterFriendlyName = (baseDevice as DetectedDeviceEthernet).AdapterFriendlyName;
			}
			else if (baseDevice is DetectedDeviceObreRen)
			{
				adapterFriendlyName = (baseDevice as DetectedDeviceObreRen).AdapterFriendlyName;
			}
			else if (baseDevice is DetectedDeviceEVRARIA_SC1)
			{
				// Every EVRARIA_SC1 device shares one localized adapter name, so they all group under
				// one node. The name is also written back to the device.
				adapterFriendlyName = LocStr.GetLocStr(2184);
				(baseDevice as DetectedDeviceEVRARIA_SC1).AdapterFriendlyName = adapterFriendlyName;
			}

			foreach (TreeNode node in adapterList)
			{
				if (node.Tag is NetworkInfo)
				{
					NetworkInfo info = node.Tag as NetworkInfo;
					if (info.AdapterFriendlyName.Equals(adapterFriendlyName))
					{
						return node;
					}
				}
			}

			// A new adapter node copies network details from the first device seen on that
			// adapter; later devices on the same adapter do not update them.
			NetworkInfo newInfo = new NetworkInfo();
			newInfo.CopyNetworkInfo(baseDevice);
			TreeNode newNode = new TreeNode(adapterFriendlyName, GetRootNodeImageIndex(RootNodeType.Network), GetRootNodeImageIndex(RootNodeType.Network));
			newNode.Tag = newInfo;
			adapterList.Add(newNode);
			treeView.Nodes.Add(newNode);
			controlsutil.UpdateNodeFontStyle(treeView, newNode, FontStyle.Regular, System.Drawing.Color.Black);
			return newNode;
		}
		#endregion

		#region OnBroadcastNotification
		/// <summary>
		/// A device already in localDeviceList only gets its node refreshed, and only when
		/// e.invalid is set. If its node cannot be found yet, for example because its add is still
		/// queued, the refresh is dropped. An unknown device is recorded and then added as a node.
		/// </summary>
		public void OnBroadcastNotification(System.Object sender, LECBroadcastEventArgs e)
		{
			if (e.sender == null)
			{
				return;
			}

			lock (localDeviceList)
			{
				if (localDeviceList.Contains(e.sender))
				{
					TreeNode node = controlsutil.FindNodeByTag(treeView, e.sender);
					if (node != null && e.invalid)
					{
						OnUpdateDeviceState(node, e.sender);
					}
					return;
				}
			}

			lock (localDeviceList)
			{
				// The device is recorded before its node is queued. This way a second event for it
				// takes the update path, even if the add has not run yet. Without a parent form
				// handle the node cannot be added, so the device is not recorded yet.
				if (ParentForm == null || !ParentForm.IsHandleCreated)
				{
					return;
				}
				localDeviceList.Add(e.sender);
			}
			OnAddNewDeviceNode(e.sender);
		}
		#endregion

		#region DragOver
		/// <summary>
		/// Sets the drag effect for the node under the cursor. e.X and e.Y are screen coordinates;
		/// PointToClient converts them for this control, and these match the tree's coordinates
		/// because the tree fills the control from (0,0). When the tested license bit is clear, the
		/// handler returns without setting e.Effect.
		/// </summary>
		private void treeView_DragOver(object sender, DragEventArgs e)
		{

			if ((LECLibrary.License & 4UL) == 0UL)
			{
				return;
			}


			try
			{
				TreeNode node = treeView.GetNodeAt(PointToClient(new Point(e.X, e.Y)));

				if (node == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				if (node.Tag is BaseDetectedDevice) //drophere to device
				{
					// Hovering over a device or storage node pauses the UI thread for 200 ms on
					// each DragOver, then expands the node so its folders can be reached as drop
					// targets.
					Thread.Sleep(200);
					node.Expand();
					e.Effect = DragDropEffects.None; //禁止拖动到设备，只能拖动到设备文件目录
					return;
				}
                else if (node.Tag is LECDeviceStorage) //drophere to device成员
                {
                    Thread.Sleep(200);
                    node.Expand();
					e.Effect = DragDropEffects.None; //禁止拖动到设备，只能拖动到设备文件目录
					return;
                }
                else if (node.Tag is LECDeviceFolders) //droptheretodevice文件夹成员
				{
					LECDeviceFolders f = node.Tag as LECDeviceFolders;

					// A folder accepts drops only while its device is Connected or ViewingFile.
					if (!(f.Device.StateCode == LecDefs.ConnectionStatus.Connected || f.Device.StateCode == LecDefs.ConnectionStatus.ViewingFile))
					{
						e.Effect = DragDropEffects.None;
						return;
					}


					//拖动到设备 (限制那些设备允许可以接收拖动/放置项目)
					if (e.Data.GetDataPresent(typeof(List<object>)))
					{
						// Items dragged from inside the program arrive as List<object> and are
						// checked against the folder itself. Files from the shell arrive as
						// FileDrop and are checked against the extensions allowed for the folder's
						// location. Internal data is tested first, so it wins when both formats
						// are present.
						List<object> list = (List<object>)e.Data.GetData(typeof(List<object>));
						if (LECLibrary.CheckFileDestination(list, f))
						{
							e.Effect = DragDropEffects.Copy;
						}
						else
						{
							e.Effect = DragDropEffects.None;
						}
						return;
					}
					else if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
						if (LECLibrary.CheckFileDestination(files, LecCommonLib.FileManagement.GetFileExtensionsByLocation(f.Location)))
						{
							e.Effect = DragDropEffects.Copy;
						}
						else
						{
							e.Effect = DragDropEffects.None;
						}
						return;
					}
				}

				// Any other tag, or a folder with neither data format, refuses the drop. An
				// exception during the checks refuses it as well.
				e.Effect = DragDropEffects.None;
			}
			catch
			{
				e.Effect = DragDropEffects.None;
			}
		}
		#endregion

		#region DragDrop
		/// <summary>
		/// Only folder nodes act on a drop, and both paths pass overwrite as true. The wait cursor
		/// is set before the event is raised and reset to Default afterwards, both on success and
		/// on exception. A file drop does nothing if no handler is subscribed.
		/// </summary>
		private void treeView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				TreeNode node = treeView.GetNodeAt(PointToClient(new Point(e.X, e.Y)));

				if (node == null)
				{
					return;
				}

				if (node.Tag is LECDeviceFolders)
				{
					LECDeviceFolders deviceFolder = node.Tag as LECDeviceFolders;

					if (e.Data.GetDataPresent(typeof(List<object>)))
					{
						List<object> list = (List<object>)e.Data.GetData(typeof(List<object>));

						Cursor.Current = Cursors.WaitCursor;
						// An internal copy is skipped when the folder has no owning device.
						if (deviceFolder.Device != null)
						{
							CopyFilesBetweenDevices(deviceFolder, list, true);
						}
					}
					else if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
						Cursor.Current = Cursors.WaitCursor;
						if (DropFilesOnDevice != null)
						{
							DropFilesOnDevice(this, new LECDropFilesOnDeviceEventArgs(deviceFolder, files, true));
						}


					}
				}

				Cursor.Current = Cursors.Default;
			}
			catch
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region NetworkAvailabilityChanged
		/// <summary>
		/// A network change discards all known devices and the tree, then requests the device list
		/// again, as at start.
		/// </summary>
		private void NetworkAvailabilityChanged()
		{
			Reset();
		}
		#endregion

		#region TreeView Properties
		#region BeforeSelect
		/// <summary>
		/// Cancelling every selection keeps the native highlight off; ChangeSelection marks the
		/// chosen node by font instead.
		/// </summary>
		private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}
		#endregion

		#region MouseDown
		/// <summary>
		/// Clicking empty space clears selectedObject, so the following MouseUp deselects all. The
		/// mouse-down notification passes the node's Tag as its sender rather than this control.
		/// </summary>
		private void treeView_MouseDown(object sender, MouseEventArgs e)
		{
			selectedNode = treeView.GetNodeAt(e.Location);
			if (selectedNode == null)
			{
				selectedObject = null;
				return;
			}
			selectedObject = selectedNode.Tag;

			if (MouseDownNotification != null)
			{
				MouseDownNotification(selectedNode.Tag, e);
			}
		}
		#endregion

		#region MouseUp
		private void treeView_MouseUp(object sender, MouseEventArgs e)
		{
			// An adapter node counts as selectable only when ShowAdapterInfo is on; otherwise the
			// click neither changes the selection nor raises the mouse-up notification. Every
			// other mouse-up, including one on empty space, runs ChangeSelection.
			if(selectedObject is NetworkInfo)
			{
				if(!LECLibrary.Instance.ShowAdapterInfo)
				{
					return;
				}
			}
            
			ChangeSelection();
			if (MouseUpNotification != null)
			{
				MouseUpNotification(this, e);
			}
		}
		#endregion

		#region NodeMouseHover
		/// <summary>
		/// Tooltips appear for device nodes and, when ShowAdapterInfo is on, for adapter nodes;
		/// each is placed just below the node's left edge. Storage and folder nodes get none.
		/// </summary>
		private void treeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
		{
			if (e.Node.Tag is BaseDetectedDevice)
			{
				BaseDetectedDevice device = e.Node.Tag as BaseDetectedDevice;
				toolTip.Show(device.GetToolTipText(), treeView, e.Node.Bounds.Left, e.Node.Bounds.Bottom);
			}
			else if (e.Node.Tag is NetworkInfo && LECLibrary.Instance.ShowAdapterInfo)
			{
				NetworkInfo info = e.Node.Tag as NetworkInfo;
				toolTip.Show(info.GetToolTipText(), treeView, e.Node.Bounds.Left, e.Node.Bounds.Bottom);
			}
		}
		#endregion

		#region MouseMove
		/// <summary>
		/// Moving off all nodes while still over the tree hides the tooltip, because NodeMouseHover
		/// does not fire for empty space.
		/// </summary>
		private void treeView_MouseMove(object sender, MouseEventArgs e)
		{
			if (treeView.GetNodeAt(e.X, e.Y) == null)
			{
				toolTip.RemoveAll();
				toolTip.Hide(treeView);
			}
		}
		#endregion

		#region MouseLeave
		private void treeView_MouseLeave(object sender, EventArgs e)
		{
			toolTip.RemoveAll();
			toolTip.Hide(treeView);
		}
		#endregion
		#endregion

		#region Dispose
		/// <summary>
		/// components owns the image list and the tooltip, so disposing it frees them. The library
		/// event subscriptions are not removed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// imageListSystem starts empty and holds 16x16 images with magenta as the transparent
		/// colour; the lazy lookups above fill it. The tree's ImageList is this same instance, and
		/// each tree event handler of this control is wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageListSystem = new System.Windows.Forms.ImageList(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.treeView = new DbTreeView();
			this.SuspendLayout();
			// 
			// imageListSystem
			// 
			this.imageListSystem.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit; 
			this.imageListSystem.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSystem.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 1000;
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 1000;
			this.toolTip.ReshowDelay = 1000;
			this.toolTip.UseFading = false;
			// 
			// treeView
			// 
			this.treeView.AllowDrop = true;
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageListSystem;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(286, 288);
			this.treeView.TabIndex = 0;
			this.treeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.treeView_NodeMouseHover);
			this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
			this.treeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseMove);
			this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
			this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
			this.treeView.MouseLeave += new System.EventHandler(this.treeView_MouseLeave);
			// 
			// DeviceListener
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.treeView);
			this.Name = "DeviceListener";
			this.Size = new System.Drawing.Size(286, 288);
			this.ResumeLayout(false);

		}
        #endregion
	} // end class
}
