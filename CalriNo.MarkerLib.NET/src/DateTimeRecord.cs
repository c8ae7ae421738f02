/*
 * Holds a device's date, time and time zone for editing in a property grid and flags which of them
 * differ from the values captured at construction. The constructor parses the available zones into
 * a list, selects one by index, then snapshots the zone and clock as originals. DeviceTime and
 * DeviceDate both edit the single deviceDateTime field, each through its own converter and editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing.Design;
using CalriNo;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	#region DateTimeRecord
		internal sealed class DateTimeRecord : GlobalizedObject
		{
			#region Fields

				/// <summary>
				/// Read from TypeDescriptor in the constructor; MemberwiseClone in Clone gives the
				/// copy this same collection.
				/// </summary>
				private System.ComponentModel.PropertyDescriptorCollection instanceProperties;
				
				internal DateTime originalDeviceDateTime;
				internal LECTimeZone originalDeviceTimeZone;

				/// <summary>
				/// True only while the current value differs from its original; DateTime inequality
				/// compares ticks.
				/// </summary>
				public bool deviceDateTimeInvalid = false;
				public bool deviceTimeZoneInvalid = false;

				private object owner = null;

				private HardwareModel model = HardwareModel.Unknown;
				/// <summary>
				/// Set at field initialisation, so the original date-time is the clock when the
				/// record was created.
				/// </summary>
				private DateTime deviceDateTime = DateTime.Now;
				private List< LECTimeZone > deviceTimeZoneList = new List<LECTimeZone>();
				[ Editor(typeof(LECTimeZoneEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
				private LECTimeZone deviceTimeZone = new LECTimeZone();

			#endregion
		

			#region Constructors
	
				/// <summary>
				/// Throws if availableTimeZones is null, if an entry has no '~', or if
				/// currentTimeZoneIndex is outside the parsed list.
				/// </summary>
				internal DateTimeRecord(int currentTimeZoneIndex ,  string[] availableTimeZones )
				{
					instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);

					// SetTimeZones writes through the DeviceTimeZone setter, which sets
					// deviceTimeZoneInvalid before any original exists; the original is taken next
					// and the flag is then reset to false.
					this.SetTimeZones(currentTimeZoneIndex, availableTimeZones);
					this.originalDeviceTimeZone = this.deviceTimeZone;
					this.originalDeviceDateTime = this.deviceDateTime;
					this.deviceTimeZoneInvalid = false;

				}

			#endregion

			#region Properties General
				[System.ComponentModel.Browsable(false)]
				public object Owner
				{
					get {return this.owner;}
					set {this.owner=value;}
				}

				[System.ComponentModel.Browsable(false)]
				public HardwareModel Model
				{
					get {return this.model;}
					set {this.model = value;}
				}
			#endregion

			#region Properties overridden
				/// <summary>
				/// Setting either DeviceTime or DeviceDate replaces the whole DateTime, date and
				/// time parts alike, and both share deviceDateTimeInvalid.
				/// </summary>
				[GlobalizedCategory("CAT1,2609")] // time and date grouping
					[System.ComponentModel.TypeConverter(typeof(DeviceTimeConverter))]
					[System.ComponentModel.Editor(typeof(DeviceTimeEditor), typeof(System.Drawing.Design.UITypeEditor))] 
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.DisplayName("4061")]   // Time
					[System.ComponentModel.Description("4061")]
					[System.ComponentModel.Browsable(true)]
					public System.DateTime DeviceTime
					{
						get {return this.deviceDateTime;}
						set 
						{
							// record changes for later updating
							this.deviceDateTime = value;
							this.deviceDateTimeInvalid  = ( this.deviceDateTime 
															!= this.originalDeviceDateTime );
						}
					}
					[GlobalizedCategory("CAT1,2609")] // time and date grouping
					[System.ComponentModel.TypeConverter(typeof(DeviceDateConverter))] 
					[System.ComponentModel.Editor(typeof(DeviceDateEditor), typeof(System.Drawing.Design.UITypeEditor))] 
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.DisplayName("4062")]   // Date
					[System.ComponentModel.Description("4062")]
					[System.ComponentModel.Browsable(true)]
					public System.DateTime DeviceDate
					{
						get {return this.deviceDateTime;}
						set 
						{
							// record changes for later updating
							this.deviceDateTime= value;
							this.deviceDateTimeInvalid  = ( this.deviceDateTime 
															!= this.originalDeviceDateTime );
						}
					}


					[GlobalizedCategory("CAT1,2609")] // time and date grouping
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.DisplayName("4063")]   // Laser Time Zone
					[System.ComponentModel.Description("4063")]
					[System.ComponentModel.Browsable(true)]
					public LECTimeZone DeviceTimeZone
					{
						get {return this.deviceTimeZone;}
						set  
						{
							// record changes for later updating
							this.deviceTimeZone = value;
							this.deviceTimeZoneInvalid  = ( this.deviceTimeZone 
														!= this.originalDeviceTimeZone );

						}
					}


			#endregion

			#region Methods

				/// <summary>
				/// Copies this record, including its date, time, zone and originals; the zone
				/// list is copied into a new list.
				/// </summary>
				public DateTimeRecord Clone()
				{
					// Flags and originals carry over unchanged, unlike a fresh construction; the
					// new list holds the same zone entries as this one.
					DateTimeRecord clone 
						= (DateTimeRecord)this.MemberwiseClone();
					clone.deviceTimeZoneList = new List<LECTimeZone>(this.deviceTimeZoneList);
                    clone.Owner = this.Owner;
					return clone;

				}

				/// <summary>
				/// Compares Owner by reference and the date-time value only; the zone and flags do
				/// not affect the result. A null src throws NullReferenceException.
				/// </summary>
				public bool Equals(DateTimeRecord src)
				{
					if ( src.Owner != this.Owner )
						return false;
					if ( src.deviceDateTime != this.deviceDateTime )
						return false;
					
					return true;


				}
				/// <summary>
				/// Each entry is split on '~' and its first two pieces are passed to LECTimeZone
				/// with the list being filled; e.g. "A~B" gives "A" and "B", and any further pieces
				/// are ignored. Empty input leaves the list empty, and the index lookup then throws
				/// ArgumentOutOfRangeException.
				/// </summary>
				private void SetTimeZones(int currentIndex , string[] timeZones)
				{
					this.deviceTimeZoneList.Clear();
					foreach (string s in timeZones)
					{
						string[] data = s.Split('~');
						LECTimeZone newZone = new LECTimeZone(deviceTimeZoneList , data[0] , data[1]);
						this.deviceTimeZoneList.Add(newZone);
					}
					this.DeviceTimeZone = this.deviceTimeZoneList[currentIndex];

				}

				public int GetTimeZoneIndex()
				{

					return 0;
				}

				/// <summary>
				/// Only refreshes the type descriptor; no browsable settings are changed here.
				/// </summary>
				public void ManageBrowsableProps()
				{
					System.ComponentModel.TypeDescriptor.Refresh(this);
				}

		
			#endregion
		
		} // End DateTimeRecord
	#endregion

}
