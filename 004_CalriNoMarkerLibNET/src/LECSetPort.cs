/*
 * Defines a job element that drives a user output port with a relay action, a port, a pulse length
 * in microseconds and a data word. It exposes these values to a property grid and saves and loads
 * them as named property records. PropertiesToBytes writes four records, which NumProperties
 * counts, before handing off to the base class. PropertyFromBytes matches records by name and
 * passes any it does not recognise to the base. The SC1 properties are alternate views over the
 * same two backing fields, so editing either view changes the other.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using WW.Cad.Drawing.GDI;
using WW.Cad.Drawing;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LECSetPort.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECSetPort : LECBaseFPGA
	{
		private PortAction lecPortAction;	// Close relay or open relay
		private UserOutputPort portNum = UserOutputPort.eUserOut1;	// Which port to toggle	
		/// <summary>
		/// Defaults to 1,000,000 microseconds; the PulseDuration setter keeps later values within 1
		/// to 100,000,000.
		/// </summary>
		private int pulseDuration = 1000000;	// Duration of pulse (1 to 100,000,000 usec)
		private UserOutputWord dataWord;	// Data word

		public LECSetPort(LECJob owner) : base(owner)
		{}
        public override string GetTypeName()
        {
            return LocalizedStrings.LocStr.GetLocStr(3178);
        }

		[Browsable(false)]
		public override string ImageKey
		{
			get {return "setoutputimage";}
		}

		[GlobalizedCategory("CAT1,3427")]
		public override string ObjectName
		{
			get {return objName;}
			set
			{
				objName = value;
			}
		}

		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(PortActionConverter))]
		[GlobalizedCategory("CAT1,3427")] 
		[Description("453")]
		[DisplayName("453")]
		public PortAction LECPortAction
		{
			get {return lecPortAction;}
			set {lecPortAction = value;}
		}

		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(SC1PortActionConverter))]
		[GlobalizedCategory("CAT1,3427")]
		[Description("453")]
		[DisplayName("453")]
		public SC1PortAction PortActionSC1
		{
			// Maps onto the smaller SC1 enum: any action other than open relay reads as close
			// relay.
			get
			{
				if( lecPortAction == PortAction.eeOpenRelay)
					return SC1PortAction.eeOpenRelay;
				else
					return SC1PortAction.eeCloseRelay;
			}
			set
			{
				// Only open or close relay can be stored through this view, so any other
				// PortAction value is replaced once the SC1 view is edited.
				if( value == SC1PortAction.eeOpenRelay)
					lecPortAction = PortAction.eeOpenRelay;
				else
					lecPortAction = PortAction.eeCloseRelay;
			}
		}
		
		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(UserOutputPortConverter))]
		[GlobalizedCategory("CAT1,3427")]
		[Description("451")]
		[DisplayName("451")]
		public UserOutputPort PortNum
		{
			get {return portNum;}
			set { portNum = value;}
		}

		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(SC1UserOutputPortConverter))]
		[GlobalizedCategory("CAT1,3427")]
		[Description("451")]
		[DisplayName("451")]
		public SC1UserOutputPort SC1PortNum
		{
			get
			{
				// Any stored port other than the four listed cases reads as port 1.
				switch( portNum)
				{
					case UserOutputPort.eUserOut1:
						return SC1UserOutputPort.eUserOut1;
						
					case UserOutputPort.eUserOut2:
						return SC1UserOutputPort.eUserOut2;

					case UserOutputPort.eUserOut3:
						return SC1UserOutputPort.eUserOut3;

					case UserOutputPort.eUserOut4:
						return SC1UserOutputPort.eUserOut4;
						
					default:
						return SC1UserOutputPort.eUserOut1;
				}
			}
			set 
			{
				// Unknown SC1 values fall back to port 1, so this view only ever stores one of the
				// four ports.
				switch( value)
				{
					case SC1UserOutputPort.eUserOut1:
						portNum = UserOutputPort.eUserOut1;
						break;

					case SC1UserOutputPort.eUserOut2:
						portNum = UserOutputPort.eUserOut2;
						break;

					case SC1UserOutputPort.eUserOut3:
						portNum = UserOutputPort.eUserOut3;
						break;

					case SC1UserOutputPort.eUserOut4:
						portNum = UserOutputPort.eUserOut4;
						break;
						
					default:
						portNum = UserOutputPort.eUserOut1;
						break;
				}
			}
		}

		[ReadOnly(false)]
		[Browsable(true)]
		[GlobalizedCategory("CAT1,3427")] 
		[DisplayName("236")]  // Duration
		[Description("236")]  // Duration
		[TypeConverter(typeof(TimeDurationConverter))]
		public int PulseDuration
		{
			get {return pulseDuration;}
			set 
			{
				// Out-of-range values are dropped without any error, and the previous duration
				// stays. For example, setting 0 or 100,000,001 on a new object leaves the default
				// of 1,000,000 in place.
				if( value < 000000001 || value > 100000000)
					return;
				pulseDuration = value;
			}
		}

		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(UserOutputWordConverter))]
		[GlobalizedCategory("CAT1,3427")] 
		[Description("4034")]	// Data Word value
		[DisplayName("4034")]	// "Data Word"
		public UserOutputWord DataWord
		{
			get {return dataWord;}
			set {dataWord = value;}
		}

		[GlobalizedCategory("CAT1,3427")] 
		public override string Notes
		{
			get {return objNotes;}
			set 
			{
				objNotes = value;
			}	
		}

		/// <summary>
		/// Adds one for each of the four records that PropertiesToBytes writes, so this count must
		/// change whenever a record is added there or removed.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			++ACount;	// PortAction
			++ACount;	// PortNum
			++ACount;   // PulseDuration
			++ACount;	// DataWord

			return base.NumProperties (ACount);
		}

		/// <summary>
		/// Each matched record is read as four bytes at dataOffset, and the method returns at once.
		/// The names must match the strings written in PropertiesToBytes exactly. PulseDuration
		/// goes through its setter, so a stored value outside the valid range leaves the current
		/// duration unchanged.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if( propRecord.propertyName.Equals("LECPortAction"))
			{
				LECPortAction = (PortAction)BitConverter.ToInt32( byteArray, propRecord.dataOffset);
				return LECResponse.eeNoError;
			}

			if( propRecord.propertyName.Equals("PortNum"))
			{
				PortNum = (UserOutputPort)BitConverter.ToInt32( byteArray, propRecord.dataOffset);
				return LECResponse.eeNoError;
			}

			if( propRecord.propertyName.Equals("PulseDuration") )
			{
				PulseDuration = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.eeNoError;
			}

			if( propRecord.propertyName.Equals("DataWord"))
			{
				DataWord = (UserOutputWord)BitConverter.ToInt32( byteArray, propRecord.dataOffset);
				return LECResponse.eeNoError;
			}			

			return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}

		/// <summary>
		/// Each value is written as a 4-byte Int32 in the machine's byte order, under the name that
		/// PropertyFromBytes looks up. The shared ref counters advance with every record before the
		/// base class adds its own records.
		/// </summary>
		protected override int PropertiesToBytes (ref byte[] byteArray,
			ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] valArray = null;
			
			valArray = BitConverter.GetBytes((Int32)LECPortAction);
			objutils.GetPropertyHeaders( ref byteArray, "", "LECPortAction", ref valArray, 
				0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			valArray = BitConverter.GetBytes((Int32)PortNum);
			objutils.GetPropertyHeaders( ref byteArray, "", "PortNum", ref valArray, 
				0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			valArray = BitConverter.GetBytes(PulseDuration);
			objutils.GetPropertyHeaders( ref byteArray, "", "PulseDuration", ref valArray, 
				0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			valArray = BitConverter.GetBytes((Int32)DataWord);
			objutils.GetPropertyHeaders( ref byteArray, "", "DataWord", ref valArray, 
				0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);

		}

		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.eeSetPort;
		}

		/// <summary>
		/// Creates a new element with default values under the given job and copies nothing from
		/// this one.
		/// </summary>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECSetPort(parentJob);
		}

		public override LECBase CloneAsDefault()
		{
			// Copies through CopyAsDefault, so the new element under the same parent job gets this
			// element's four values plus whatever the base class copies.
			LECBase copiedObj = new LECSetPort( ParentJob);

			copiedObj.CopyAsDefault( this);

			return copiedObj;
		}

		public override void CopyAsDefault( LECBase obj)
		{
			// A source of any other type is ignored completely, and the base copy is skipped as
			// well.
			LECSetPort thisObj = obj as LECSetPort;
	
			if (thisObj == null)
				return;

			this.LECPortAction = thisObj.LECPortAction;
			this.PortNum = thisObj.PortNum;
			this.PulseDuration = thisObj.PulseDuration;
			this.DataWord = thisObj.DataWord;

			base.CopyAsDefault( obj);
		}
	}
}
