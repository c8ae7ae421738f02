/*
 * Loads the lens correction files available on the PC and on the device, finds which one the
 * device has active, and later applies the user's choice back to the device. GetDeviceSettings
 * prepares the source combo on the UI thread and starts a worker thread. That thread fills
 * pcFileList and deviceFileList and sets originalRecord, and its results reach the UI only through
 * OnStatusChange. Assigning CurrentRecord recomputes Invalid against originalRecord, and
 * SetDeviceSettings writes only while Invalid is true. After a successful write Initialized is
 * cleared, so the next load goes back to the device instead of redisplaying.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CalriNo.MarkerLib.NET;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public sealed partial class DeviceConfigurator : UserControl
	{
		internal sealed partial class LensSettings : BaseSettings
		{

			/// <summary>
			/// Lenses installed on the PC, each tagged LECFolderLocation.WINDOWS.
			/// </summary>
			private List<LensConfigRecord> pcFileList = new List<LensConfigRecord>();
			/// <summary>
			/// Filled by the device's GetInstalledLensList, and cleared before each fill so
			/// repeated loads don't pile up entries.
			/// </summary>
			private List<LensConfigRecord> deviceFileList = new List<LensConfigRecord>();
			/// <summary>
			/// Copy of the device's active lens taken at load time, or a RAMDIRECTORY placeholder
			/// with an empty file name when no device record matched.
			/// </summary>
			private LensConfigRecord originalRecord;
			private LensConfigRecord currentRecord;
			
			public LensSettings( DeviceConfigurator dc ):base( dc )
			{
			}
			
			internal LensConfigRecord CurrentRecord
			{
				get{return currentRecord; }
				// Each assignment recomputes Invalid with LensConfigRecord.Equals against
				// originalRecord, so the value must not be null.
				set{ currentRecord = value; Invalid = (!currentRecord.Equals(originalRecord) ); }
			}
			
			//-------------------------------
			internal override void GetDeviceSettings()
			{
				// Once loaded, the cached lists are redisplayed without contacting the device.
				if ( Initialized ){
					DisplayList();
					return;
				}
				
				if ( dc.Device == null ){
					return;
				}
				
				dc.labelSelectedLens.Text = string.Empty;
				dc.comboBoxLensFileSource.Items.Clear();
				
				//Add item to combobox.
				dc.comboBoxLensFileSource.Items.Add( LocStr.GetLocStr(3110) );
				
				//Add XTY X only and W200/UHD lens support.
				if( dc.Device.DeviceModel == HardwareModel.DEFLECTION_AND_LASER ||
				    dc.Device.DeviceModel == HardwareModel.DEFLECTION_ONLY ||
				    dc.Device.DeviceModel == HardwareModel.DUAL_YAG_W200 ||
					dc.Device.DeviceModel == HardwareModel.LASERLIGHT ||
					dc.Device.DeviceModel == HardwareModel.CARMODEL100 )
				{
					// Only these hardware models get the second and third source entries; every
					// other model offers the first entry alone.
					dc.comboBoxLensFileSource.Items.Add( LocStr.GetLocStr(3111) );
					dc.comboBoxLensFileSource.Items.Add( LocStr.GetLocStr(3565) );
				}
				
				// The remembered source index is kept only if it still exists; e.g. lastLensSource
				// 2 on a model with one entry (highest index 0) falls back to 0.
				if ( dc.lastLensSource > dc.comboBoxLensFileSource.Items.Count - 1 ){
					dc.comboBoxLensFileSource.SelectedIndex = 0;
				}else{
					dc.comboBoxLensFileSource.SelectedIndex = dc.lastLensSource;
				}
				
				// The device queries run on a foreground thread, so the process stays alive until
				// the thread finishes.
				Thread t = new Thread( new ThreadStart(this.GetDeviceSettingsThread) );
				t.IsBackground = false;
				t.Name = "GetDeviceSettingsThread";
				t.Start();
			}
			
			
			private void GetDeviceSettingsThread()
			{
				if ( dc.Device == null ){
					OnStatusChange( this, ProgramStatus.NoDevice, LECResponse.NO_DEVICE_SET_NO_FUNCTION_ALLOWED );
					LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.GetDeviceSettingsThread - Error: NoDevice" );
					return;
				}
				
				// Config mode must be set before listing; on failure the load ends with
				// GetSettingsComplete carrying the device code.
				LECResponse returnCode = dc.Device.SetDeviceConfigMode( false );
				
				if ( returnCode != LECResponse.NO_ERROR ){
					OnStatusChange( this, ProgramStatus.GetSettingsComplete, returnCode );
					return;
				}
				
				OnStatusChange( this, ProgramStatus.GetSettingsFromDevice, LECResponse.NO_ERROR );
				
				pcFileList.Clear();
				deviceFileList.Clear();
				
				// GET LENS FILE LIST ON PC
				List<LensConfig> lensList = new List<LensConfig>();
				LECLibrary.Instance.GetInstalledDeflectionSystemList( ref lensList, false, true );
				
				foreach ( LensConfig lc in lensList ){
					// The record's config file name is the file-name part of CorrTablePath; e.g. a
					// path ending in "lensA.tbl" gives "lensA.tbl".
					pcFileList.Add( new LensConfigRecord( lc, LECFolderLocation.WINDOWS, Path.GetFileName( lc.CorrTablePath ), lc.DisplayName ));
				}
				
				// GET LENS FILE LIST ON DEVICE
				returnCode = dc.Device.GetInstalledLensList( ref deviceFileList );
				
				// A DEVICE_DIRECTORY_RETURN_FILE_ERROR from the listing is accepted like NO_ERROR,
				// so the load goes on with whatever deviceFileList now holds.
				if ( returnCode == LECResponse.DEVICE_DIRECTORY_RETURN_FILE_ERROR || returnCode == LECResponse.NO_ERROR ){
					
					// GET CURRENT LENS FILE ACTIVE ON DEVICE
					LensConfig currentLens = null;
					returnCode = dc.Device.GetActiveLens( ref currentLens );
					
					if ( returnCode == LECResponse.NO_ERROR ){
						// The active lens is matched to a device record by comparing its
						// CorrTablePath with ConfigFileName. A match gets a localized suffix
						// appended to its DisplayName inside deviceFileList itself, and
						// originalRecord is a clone of it.
						LensConfigRecord r = SearchForDeviceRecord( currentLens.CorrTablePath );
						if ( r != null ) {
							r.DisplayName = r.DisplayName +" "+LocStr.GetLocStr(3107);
							originalRecord = r.Clone();
						}else{
							originalRecord = new LensConfigRecord( null, LECFolderLocation.RAMDIRECTORY , "", LocStr.GetLocStr(3467) );
						}
						
						// On success the status is posted before the disconnect; in the error
						// branches the disconnect comes first.
						OnStatusChange( this, ProgramStatus.GetSettingsComplete, returnCode );
						dc.DisconnectDevice();
						
					}else{
						dc.DisconnectDevice();
						OnStatusChange( this, ProgramStatus.GetSettingsComplete, returnCode );
						LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.GetDeviceSettingsThread - Error2: "+Convert.ToString(returnCode) );
						return;
					}
					
				}else{
					dc.DisconnectDevice();
					OnStatusChange( this, ProgramStatus.GetSettingsComplete, returnCode );
					LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.GetDeviceSettingsThread - Error1: "+Convert.ToString(returnCode) );
					return;
				}
			}
			
			//-------------------------------
			internal override LECResponse SetDeviceSettings()
			{
				try{
					// There is nothing to write while CurrentRecord still equals originalRecord.
					if ( !Invalid ){
						return LECResponse.NO_ERROR;
					}
					
					OnStatusChange( this, ProgramStatus.SetSettingsOnDevice, LECResponse.NO_ERROR );
					LECResponse returnCode = LECResponse.NO_ERROR;
					
					returnCode = dc.Device.SetDeviceConfigMode( false );
					if ( returnCode != LECResponse.NO_ERROR ){
						OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
						UpdateOutputWindow( false, LocStr.GetLocStr(3567)+" : "+ returnCode.ToString(), Color.Red, true);
						LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - Error1: "+Convert.ToString(returnCode) );
						return returnCode;
					}
					
					// A WINDOWS record is a PC lens sent as a LensConfig; a device file with the
					// same original display name needs a Yes before it is overwritten.
					if ( CurrentRecord.Location == LECFolderLocation.WINDOWS ){
						UpdateOutputWindow( false, LocStr.GetLocStr(3462), Color.Black, true );
						if ( FileExistsOnDevice() ){
							DialogResult overWriteResult = taskdialog.Show( IntPtr.Zero, LocStr.GetLocStr(3362), string.Concat(LocStr.GetLocStr(3458),"\r\n\r\n",LocStr.GetLocStr(316)),  CurrentRecord.DisplayName , MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );
							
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
								// Cancel returns DEVICE_IN_MENU_MODE and No returns NO_ERROR;
								// neither one writes anything.
								OnStatusChange( this, ProgramStatus.SetSettingsComplete, LECResponse.DEVICE_IN_MENU_MODE);
								UpdateOutputWindow( false, LocStr.GetLocStr(843), Color.Red, true);
								return LECResponse.DEVICE_IN_MENU_MODE;
							}
						}
						
						returnCode = dc.Device.SetActiveLens( CurrentRecord.ParentObject as LensConfig );
						if ( returnCode != LECResponse.NO_ERROR ){
							dc.DisconnectDevice();
							OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow( false, LocStr.GetLocStr(3398)+" : "+ returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - Error3: "+Convert.ToString(returnCode) );
							return returnCode;
						}
						
					}else if (dc.deleteFile){
						// Delete removes two files from RAMDIRECTORY, first the correction file
						// and then the config file; if the first delete fails, the second is not
						// attempted.
						UpdateOutputWindow(false, LocStr.GetLocStr(2483)+" "+CurrentRecord.CorrFileName, Color.Black, true);
						returnCode = dc.Device.DeleteFileOnDevice( CurrentRecord.CorrFileName, LECFolderLocation.RAMDIRECTORY );
						
						if (returnCode != LECResponse.NO_ERROR){
							dc.DisconnectDevice();
							OnStatusChange(this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow(false, LocStr.GetLocStr(3567)+" : "+returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - Error4: "+Convert.ToString(returnCode));
							return returnCode;
						}
						
						UpdateOutputWindow(false, LocStr.GetLocStr(2483)+" "+CurrentRecord.ConfigFileName, Color.Black, true);
						returnCode = dc.Device.DeleteFileOnDevice( CurrentRecord.ConfigFileName, LECFolderLocation.RAMDIRECTORY );
						
						if (returnCode != LECResponse.NO_ERROR){
							dc.DisconnectDevice();
							OnStatusChange(this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow(false, LocStr.GetLocStr(3567)+" : "+returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - Error5: "+Convert.ToString(returnCode));
							return returnCode;
						}
						
					}else{
						UpdateOutputWindow( false, LocStr.GetLocStr(3463), Color.Black, true );
						// A lens already on the device is activated by its correction file name,
						// not by its config file name.
						returnCode = dc.Device.SetActiveLens( CurrentRecord.CorrFileName );
						
						if ( returnCode != LECResponse.NO_ERROR ){
							OnStatusChange( this, ProgramStatus.SetSettingsComplete, returnCode);
							UpdateOutputWindow( false, LocStr.GetLocStr(3398)+" : "+ returnCode.ToString(), Color.Red, true);
							LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - Error6: "+Convert.ToString(returnCode) );
							return returnCode;
						}
					}
					
					OnStatusChange( this, ProgramStatus.SetSettingsComplete, LECResponse.NO_ERROR);
					UpdateOutputWindow( false, LocStr.GetLocStr(258), Color.Black, true);
					
					dc.DisconnectDevice();
					
					// Clearing Initialized makes the next GetDeviceSettings fetch the lists and
					// originalRecord again rather than redisplay the old ones.
					Initialized = false;
					Invalid = false;
					return LECResponse.NO_ERROR;
					
				}catch( Exception ex ){
					// The exception is logged, shown in a modal dialog and reported to the caller
					// as CANNOT_ACCESS_DEVICE.
					LECLibrary.Instance.Log( LoggingFlag.lf_Always, "DeviceConfigurator.LensSettings.SetDeviceSettings - EXCEPTION -"+ex.Message );
					taskdialog.Show(IntPtr.Zero, "SetDeviceSettings", LocStr.GetLocStr(4363),  ex.Message+"\r\n\r\n"+ex.InnerException ,  MessageBoxButtons.OK, MessageBoxIcon.Error );
					return LECResponse.CANNOT_ACCESS_DEVICE;
				}
			}
		
			/// <summary>
			/// Uses the same routing as the laser settings. It does nothing without a parent form
			/// or window handle, queues UpdateUI with BeginInvoke when called from
			/// GetDeviceSettingsThread, and runs it directly on the UI thread.
			/// </summary>
			private void OnStatusChange( object sender, ProgramStatus programStatus, LECResponse resultCode )
			{
				if (dc.ParentForm == null)
				{
					return;
				}
				
				if (!dc.ParentForm.IsHandleCreated)
				{
					return;
				}
				
				if (dc.ParentForm.InvokeRequired)
				{
					object [] param = new object[]{ sender, programStatus, resultCode };
					dc.BeginInvoke( new UIEventHandler(UpdateUI), param );
					
					return;
				}
				
				this.UpdateUI( this, programStatus, resultCode );
			}
		}
	}
}
