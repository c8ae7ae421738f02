/*
 * Holds a device date-time and time zone for editing in a property grid, with the selectable zones
 * built from strings. The constructor fills the zone list and picks the current zone through
 * SetTimeZones, then snapshots zone and date-time as originals. Setters set Invalid flags by
 * comparing against those snapshots. DeviceTime and DeviceDate both read and write one DateTime
 * field and differ only in their type converters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WW.Cad.Base;
using WW.Cad.Model.Entities;
using CalriNo.LocalizedStrings;
using System.Drawing.Design;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET {
	internal sealed class DateTimeRecord : GlobalizedObject {
		private PropertyDescriptorCollection instanceProperties;

		#region Constructor
		/// <summary>
		/// SetTimeZones assigns through the DeviceTimeZone setter before the original zone is
		/// recorded, so the flag it computes is discarded by resetting it to false afterwards.
		/// </summary>
		internal unsafe DateTimeRecord(int currentTimeZoneIndex, string[] availableTimeZones) {
			instanceProperties = TypeDescriptor.GetProperties(this);
			SetTimeZones(currentTimeZoneIndex, availableTimeZones);
			this.originalDeviceTimeZone = this.deviceTimeZone;
			this.originalDeviceDateTime = this.deviceDateTime;
			this.deviceTimeZoneInvalid = false;
		}
		#endregion

		#region General Properties

		//this field allows us to associate an instance with a parent class
		private object owner;
		[Browsable(false)]
		public object Owner {
			get { return this.owner; }
			set { this.owner = value; }
		}

		private HardwareModel model;
		[Browsable(false)]
		public HardwareModel Model {
			get { return this.model; }
			set { this.model = value; }
		}
		#endregion

		#region FD Properties
		/// <summary>
		/// Set when the record is created, so the original snapshot is the local clock time at
		/// construction.
		/// </summary>
		private DateTime deviceDateTime = DateTime.Now;
		private List<LECTimeZone> deviceTimeZoneList = new List<LECTimeZone>();
		private LECTimeZone deviceTimeZone = new LECTimeZone();

		[TypeConverter(typeof(DeviceTimeConverter)),
		GlobalizedCategory("CAT1,2609")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4061"),
		Description("4061")]
		public DateTime DeviceTime {
			get { return this.deviceDateTime; }
			set {
				this.deviceDateTime = value;
				// DeviceDate writes the same field and flag, so editing either property changes
				// both.
				this.deviceDateTimeInvalid = this.deviceDateTime != this.originalDeviceDateTime;
			}
		}
		[TypeConverter(typeof(DeviceDateConverter)),
		GlobalizedCategory("CAT1,2609")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4062"),
		Description("4062")]
		public DateTime DeviceDate {
			get { return this.deviceDateTime; }
			set {
				this.deviceDateTime = value;
				this.deviceDateTimeInvalid = this.deviceDateTime != this.originalDeviceDateTime;
			}
		}
		[GlobalizedCategory("CAT1,2609")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4063"),
		Description("4063")]
		public LECTimeZone DeviceTimeZone {
			get { return this.deviceTimeZone; }
			set {
				this.deviceTimeZone = value;
				this.deviceTimeZoneInvalid = (this.deviceTimeZone != this.originalDeviceTimeZone);
			}
		}
		#endregion

		#region Generic Methods
		/// <summary>
		/// MemberwiseClone is shallow: the zone list, zone objects, originals and flags are shared
		/// or copied as they are. Descriptors are read again for the clone so it does not share
		/// this instance's collection.
		/// </summary>
		public DateTimeRecord Clone() {
			// The clone copies this record's zones, date, time and model.
			DateTimeRecord tmpClone = (DateTimeRecord)this.MemberwiseClone();
			tmpClone.instanceProperties = TypeDescriptor.GetProperties(tmpClone);
			tmpClone.Owner = this.Owner;
			return tmpClone;
		}

		/// <summary>
		/// Owner is compared by reference and only the date-time is checked; zone and model are not
		/// compared.
		/// </summary>
		public bool Equals(DateTimeRecord src) {
			// if not the same owners, return false
			if (src.Owner != this.Owner) return false;
			// if there are conflicting types, return false
			if (src.deviceDateTime != this.deviceDateTime) return false;

			return true;
		}

		private void SetTimeZones(int currentIndex, string[] timeZones) {
			deviceTimeZoneList.Clear();
			foreach (string timeZone in timeZones) {
				// Each entry is split on '~' and its first two parts go to the zone; an entry
				// without '~' throws IndexOutOfRangeException at data[1].
				string[] data = timeZone.Split(new char[] { '~' });
				LECTimeZone tz = new LECTimeZone(deviceTimeZoneList, data[0], data[1]);
				deviceTimeZoneList.Add(tz);
			}
			// An empty array or an index outside the list throws ArgumentOutOfRangeException here.
			this.DeviceTimeZone = deviceTimeZoneList[currentIndex];
		}

		// reset the original values
		internal LECTimeZone originalDeviceTimeZone;
		internal DateTime originalDeviceDateTime;

		public bool deviceDateTimeInvalid;
		public bool deviceTimeZoneInvalid;

		public int GetTimeZoneIndex() {
			return 0;

		}

		public void ManageBrowsableProps() {
			// Clears cached descriptors so a property grid reads them again.
			TypeDescriptor.Refresh(this);
		}
		#endregion
	}
}
