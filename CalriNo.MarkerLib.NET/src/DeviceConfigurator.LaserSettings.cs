/*
 * Pushes the user's chosen laser configuration to the connected device and keeps the laser tree
 * view, labels and cursor in step with each stage. SetDeviceSettings picks one of three device
 * operations from the selected record's location and dc.deleteFile, and reports each stage through
 * OnStatusChange, which passes it to UpdateUI on the UI thread. DisplayList fills the tree from
 * pcFileList or deviceFileList and stores each record in its node's Tag. OnPropertyChange reads
 * that Tag back into CurrentRecord when the selection changes. Invalid gates any write, and a
 * successful write clears both Invalid and Initialized.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	public sealed partial class DeviceConfigurator: UserControl
	{
		internal sealed partial class LaserSettings : BaseSettings
		{
			
			//-------------------------------
			internal override LECResponse SetDeviceSettings()
			{
				// Any exception from the device calls or dialogs below is caught here, reported,
				// and turned into CANNOT_ACCESS_DEVICE rather than thrown to the caller.
				try {
					// Invalid is false when nothing differs from the loaded state, so the call
					// returns NO_ERROR without touching the device.
					if ( !Invalid ){
						return LECResponse.NO_ERROR;
					}
					
					// Sets the wait cursor through UpdateUI before any slow device work starts.
					OnStatusChange( this, ProgramStatus.SetSettingsOnDevice, LECResponse.NO_ERROR);
					
					LECResponse returnCode = LECResponse.NO_ERROR;
					
					// Only the delete branch uses this name: the config file's extension is
					// replaced by .xml, e.g. "laser1.cfg" becomes "laser1.xml", and a name with no
					// extension just gets ".xml" added.
					string deleteFileName = Path.GetFileNameWithoutExtension(CurrentRecord.ConfigFileName) + ".xml";
					
					// This must succeed before any file operation; on failure the call ends with
					// the device's own response code.
					returnCode = dc.Device.SetDeviceConfigMode( false );
					
					if ( returnCode !=  LECResponse.NO_ERROR ){
						OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
						UpdateOutputWindow( false, LocStr.GetLocStr(3567)+" : "+ returnCode.ToString(), Color.Red, true);
						LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LaserSettings.SetDeviceSettings - Error1: "+Convert.ToString(returnCode) );
						return returnCode;
					}
					
					// A LASERDIRECTORY record is sent as a LaserConfig object, and if a device
					// file has the same original display name the user must confirm the overwrite
					// first.
					if ( CurrentRecord.Location == LECFolderLocation.LASERDIRECTORY ){
						UpdateOutputWindow( false, LocStr.GetLocStr(3459), Color.Black, true);
						if ( FileExistsOnDevice() ){
							// Yes falls through to the write; No and Cancel both disconnect and
							// return without writing anything.
							DialogResult overWriteResult =  taskdialog.Show( IntPtr.Zero, LocStr.GetLocStr(3362), string.Concat(LocStr.GetLocStr(3458),"\r\n\r\n",LocStr.GetLocStr(316)),  CurrentRecord.DisplayName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );
							
							// IF NO then we exit the function without setting
							if ( overWriteResult == DialogResult.No ){
								dc.DisconnectDevice();
								OnStatusChange( this, ProgramStatus.SetSettingsComplete, LECResponse.NO_ERROR);
								UpdateOutputWindow( false, LocStr.GetLocStr(3461), Color.Red, true);
								return LECResponse.NO_ERROR;
							}
							
							// IF Cancel we send the status and exit without setting
							if ( overWriteResult == DialogResult.Cancel ){
								dc.DisconnectDevice();
								// Cancel is reported and returned as DEVICE_IN_MENU_MODE, which
								// lets the caller tell it apart from No, which returns NO_ERROR.
								OnStatusChange( this, ProgramStatus.SetSettingsComplete, LECResponse.DEVICE_IN_MENU_MODE);
								UpdateOutputWindow( false, LocStr.GetLocStr(843), Color.Red, true);
								return LECResponse.DEVICE_IN_MENU_MODE;
							}
						}
						
						UpdateOutputWindow( false, LocStr.GetLocStr(3460), Color.Black, true);
						// The as-cast hands over null when ParentObject is not a LaserConfig.
						returnCode = dc.Device.SetActiveLaser( CurrentRecord.ParentObject as LaserConfig );
						
						if ( returnCode != LECResponse.NO_ERROR ){
							dc.DisconnectDevice();
							OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow( false, LocStr.GetLocStr(3398)+" : "+ returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LaserSettings.SetDeviceSettings - Error2: "+Convert.ToString(returnCode) );
							return returnCode;
						}
						
					}else if ( dc.deleteFile ){
						
						// With dc.deleteFile set, the selected record is not activated; its file
						// is removed from RAMDIRECTORY under the derived .xml name instead.
						UpdateOutputWindow( false, LocStr.GetLocStr(2483)+" "+deleteFileName, Color.Black, true);
						returnCode = dc.Device.DeleteFileOnDevice( deleteFileName, LECFolderLocation.RAMDIRECTORY );
						
						if ( returnCode != LECResponse.NO_ERROR ){
							dc.DisconnectDevice();
							OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow( false, LocStr.GetLocStr(3567)+" : "+ returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LaserSettings.SetDeviceSettings - Error3: "+Convert.ToString(returnCode) );
							return returnCode;
						}
						
					}else{
						// In the remaining case the file is already on the device and is activated
						// by its config file name.
						UpdateOutputWindow( false, LocStr.GetLocStr(3460), Color.Black, true);
						returnCode = dc.Device.SetActiveLaser( CurrentRecord.ConfigFileName );
						
						if ( returnCode != LECResponse.NO_ERROR ){
							dc.DisconnectDevice();
							OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow( false, LocStr.GetLocStr(3398)+" : "+ returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LaserSettings.SetDeviceSettings - Error4: "+Convert.ToString(returnCode) );
							return returnCode;
						}
					}
					
					// On success the order is: post the status, write the message, disconnect,
					// then clear both flags.
					OnStatusChange( this, ProgramStatus.SetSettingsComplete, LECResponse.NO_ERROR);
					UpdateOutputWindow( false, LocStr.GetLocStr(258), Color.Black, true);
					
					dc.DisconnectDevice();
					Invalid = false;
					Initialized = false;
					return LECResponse.NO_ERROR;
					
				}catch ( Exception ex ){
					// The exception is logged and shown in a modal dialog, and the caller only
					// sees CANNOT_ACCESS_DEVICE.
					LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LaserSettings.SetDeviceSettings - EXCEPTION -"+ex.Message );
					taskdialog.Show(IntPtr.Zero, "SetDeviceSettings", LocStr.GetLocStr(4363),  ex.Message+"\r\n\r\n"+ex.InnerException ,  MessageBoxButtons.OK, MessageBoxIcon.Error );
					return LECResponse.CANNOT_ACCESS_DEVICE;
				}
			}


			
			
			/// <summary>
			/// Routes a status to UpdateUI. Nothing is shown while the parent form is missing or
			/// has no window handle yet, because BeginInvoke needs a created handle.
			/// </summary>
			private void OnStatusChange( object sender, ProgramStatus programStatus, LECResponse resultCode )
			{
				if (dc.ParentForm == null)
				{
					return;
				}
				
				if (! dc.ParentForm.IsHandleCreated)
				{
					return;
				}
				
				// From a worker thread the update is queued with BeginInvoke and this method
				// returns at once, so the UI change can land after later device calls have already
				// run.
				if (dc.ParentForm.InvokeRequired)
				{
					object [] param = new object[]{ sender, programStatus, resultCode };
					dc.BeginInvoke( new UIEventHandler(UpdateUI), param );
					
					return;
				}
				
				// On the UI thread the update runs at once; UpdateUI never reads sender.
				this.UpdateUI( this, programStatus, resultCode );
			}
			
			/// <summary>
			/// Applies one status to the tree view, combo boxes, label and cursor. Each tree
			/// rebuild sits between BeginUpdate and EndUpdate so the control repaints once, not
			/// once per node.
			/// </summary>
			private void UpdateUI( object sender, ProgramStatus programStatus, LECResponse resultCode )
			{
				TreeNode node = null;
				
				switch ( programStatus ){
						
					// With no device the tree holds a single error node, and the device combo is
					// the only control left enabled.
					case ProgramStatus.NoDevice:
						dc.treeViewLaserList.BeginUpdate();
						dc.treeViewLaserList.Nodes.Clear();
						dc.treeViewLaserList.ImageList = dc.imageList;
						
						dc.ControlCategoryState( false );
						dc.comboBoxCurrentDevice.Enabled = true;
						dc.comboBoxLaserFileSource.Enabled = false;
						
						node = new TreeNode(LocStr.GetLocStr(2131));
						node.ImageIndex = dc.GetErrorImageIndex();
						node.SelectedImageIndex = node.ImageIndex;
						dc.treeViewLaserList.Nodes.Add( node );
						
						dc.treeViewLaserList.EndUpdate();
						break;
					
						
					// While loading, the cursor waits, both combos are locked and an hourglass
					// node stands in for the list.
					case ProgramStatus.GetSettingsFromDevice:
						dc.Cursor = Cursors.WaitCursor;
						dc.treeViewLaserList.BeginUpdate();
						dc.treeViewLaserList.Nodes.Clear();
						dc.treeViewLaserList.ImageList = dc.imageList;
						
						dc.comboBoxCurrentDevice.Enabled = false;
						dc.comboBoxLaserFileSource.Enabled = false;
						
						node = new TreeNode(LocStr.GetLocStr(2285));
						node.ImageIndex = dc.GetHourglassImageIndex();
						node.SelectedImageIndex = node.ImageIndex;
						dc.treeViewLaserList.Nodes.Add( node );
						
						dc.treeViewLaserList.EndUpdate();
						break;
						
						
					case ProgramStatus.GetSettingsComplete:
						dc.ControlCategoryState( true );
						dc.comboBoxCurrentDevice.Enabled = true;
						dc.comboBoxLaserFileSource.Enabled = true;
						
						// On success the lists are shown and CurrentRecord is reset to
						// originalRecord, so the selection starts out matching the device's active
						// file.
						if ( resultCode == LECResponse.NO_ERROR) {
							
							dc.treeViewLaserList.ImageList = dc.imageList;
							Initialized = true;
							DisplayList();
							
							CurrentRecord = originalRecord;
							dc.labelSelectedLaser.Text = CurrentRecord.DisplayName;
							
						}else{
							dc.treeViewLaserList.BeginUpdate();
							dc.treeViewLaserList.Nodes.Clear();
							dc.treeViewLaserList.ImageList = dc.imageList;
							
							node = new TreeNode(LocStr.GetLocStr(3394)+": "+ resultCode.ToString() );
							node.ImageIndex = dc.GetErrorImageIndex();
							node.SelectedImageIndex = node.ImageIndex;
							dc.treeViewLaserList.Nodes.Add( node );
							
							dc.treeViewLaserList.EndUpdate();
						}
						
						dc.Cursor = Cursors.Default;
						break;
						
						
					// Only the cursor changes here; SetSettingsComplete restores it.
					case ProgramStatus.SetSettingsOnDevice:
						dc.Cursor = Cursors.WaitCursor;
						break;
						
						
					// A successful write leaves the tree as it is; only a failure replaces it with
					// an error node naming the code.
					case ProgramStatus.SetSettingsComplete:
						if ( resultCode != LECResponse.NO_ERROR) {
							
							dc.treeViewLaserList.BeginUpdate();
							dc.treeViewLaserList.Nodes.Clear();
							dc.treeViewLaserList.ImageList = dc.imageList;
							
							node = new TreeNode(LocStr.GetLocStr(3394)+": "+ resultCode.ToString() );
							node.ImageIndex = dc.GetErrorImageIndex();
							node.SelectedImageIndex = node.ImageIndex;
							dc.treeViewLaserList.Nodes.Add( node );
							
							dc.treeViewLaserList.EndUpdate();
						}
						
						dc.Cursor = Cursors.Default;
						break;
				}
			}
			
			/// <summary>
			/// Index 0 of the source combo shows the PC list, and any other index shows the device
			/// list.
			/// </summary>
			private void DisplayList()
			{
				dc.treeViewLaserList.BeginUpdate();
				dc.treeViewLaserList.Nodes.Clear();
				
				TreeNode node = null;
				if ( dc.comboBoxLaserFileSource.SelectedIndex == 0 ){
					
					// An empty list gets a placeholder node with a null Tag, which
					// OnPropertyChange skips because the Tag is not a BaseConfigRecord.
					if ( pcFileList.Count == 0 ){
						node = new TreeNode(LocStr.GetLocStr(2972));
						node.ImageIndex = dc.GetErrorImageIndex();
						node.SelectedImageIndex = node.ImageIndex;
						node.Tag = null;
						dc.treeViewLaserList.Nodes.Add( node );
						
					}else{
						foreach ( BaseConfigRecord l in pcFileList ){
							node = new TreeNode(l.DisplayName);
							node.ImageIndex = dc.GetLaserImageIndex();
							node.SelectedImageIndex = node.ImageIndex;
							// Each record is bound to this settings object and kept in the node's
							// Tag so OnPropertyChange can read it back.
							l.SettingsOwner = this;
							node.Tag = l;
							dc.treeViewLaserList.Nodes.Add( node );
						}
					}
					
					
				}else{
					
					if ( deviceFileList.Count == 0 ){
						node = new TreeNode(LocStr.GetLocStr(2972));
						node.ImageIndex = dc.GetErrorImageIndex();
						node.SelectedImageIndex = node.ImageIndex;
						node.Tag = null;
						dc.treeViewLaserList.Nodes.Add( node );
						
					}else{
						foreach ( BaseConfigRecord l in deviceFileList ){
							node = new TreeNode(l.DisplayName);
							node.ImageIndex = dc.GetLaserImageIndex();
							node.SelectedImageIndex = node.ImageIndex;
							l.SettingsOwner = this;
							node.Tag = l;
							dc.treeViewLaserList.Nodes.Add( node );
						}
					}
				}
				
				dc.treeViewLaserList.EndUpdate();
			}
			
			
			/// <summary>
			/// Runs when the tree selection changes. The chosen record is compared with
			/// originalRecord by ConfigFileName. dc.eh is invoked with true when they differ and
			/// false when they match, and the label names the pending action.
			/// </summary>
			internal override void OnPropertyChange()
			{
				if ( dc.treeViewLaserList.SelectedNode == null ){
					return;
				}
				
				if ( dc.treeViewLaserList.SelectedNode != null && dc.treeViewLaserList.SelectedNode.Tag is BaseConfigRecord ){
					
					BaseConfigRecord tag = dc.treeViewLaserList.SelectedNode.Tag as  BaseConfigRecord;
					CurrentRecord = tag;
					
					if ( !tag.ConfigFileName.Equals(originalRecord.ConfigFileName) ){
						
						if ( dc.eh != null ){
							dc.eh.Invoke( this, true );
						}
						
						// The label prefixes follow the same three branches as SetDeviceSettings:
						// LASERDIRECTORY first, then dc.deleteFile, then everything else.
						if ( tag.Location == LECFolderLocation.LASERDIRECTORY ){
							
							dc.labelSelectedLaser.Text = LocStr.GetLocStr(3566)+": "+CurrentRecord.DisplayName;
							
						}else if ( dc.deleteFile ){
							dc.labelSelectedLaser.Text = LocStr.GetLocStr(84)+": "+CurrentRecord.DisplayName;
							
						}else{
							dc.labelSelectedLaser.Text = LocStr.GetLocStr(3563)+": "+CurrentRecord.DisplayName;
							
						}
						
					}else{
						if ( dc.eh != null ){
							dc.eh.Invoke( this, false );
						}
						
						dc.labelSelectedLaser.Text = CurrentRecord.DisplayName;
						
					}
				}
			}

							
			/// <summary>
			/// Linear search that returns the first deviceFileList record whose ConfigFileName
			/// equals fileName by ordinal comparison, or null if none does.
			/// </summary>
			private BaseConfigRecord SearchForDeviceRecord( string fileName )
			{
				foreach ( BaseConfigRecord m in deviceFileList ){
					if ( m.ConfigFileName == fileName ){
						return m;
					}
				}
				
				return null;
			}
			
			/// <summary>
			/// True when any device record has the same OriginalDisplayName as CurrentRecord. This
			/// name match, not the file name, decides whether SetDeviceSettings asks before
			/// overwriting.
			/// </summary>
			private bool FileExistsOnDevice()
			{
				foreach ( BaseConfigRecord m in deviceFileList ){
					if ( m.OriginalDisplayName.Equals(CurrentRecord.OriginalDisplayName) ){
						return true;
					}
				}
				return false;
			}			
		}
	}
}
