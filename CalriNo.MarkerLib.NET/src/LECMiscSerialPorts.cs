/*
 * Models a job step that waits on a user input port, plus a CAN bus step that adds nothing to its
 * serial-communication base. The wait step keeps five settings: the port, the trigger mode, a
 * timeout, a debounce time and a waiting-output flag. It exposes them to a property grid, where
 * the product code decides which of them are visible. It saves them as named byte records through
 * NumProperties, PropertiesToBytes and PropertyFromBytes, each of which handles its own fields and
 * then chains to the base class. CloneAsDefault and CopyAsDefault copy the settings through the
 * property setters, so the range checks apply again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET {
	[DefaultProperty("ObjectName")]
	public sealed class LECWaitPort : LECBaseFPGA {

		/// <summary>
		/// The only stored port; SC1PortNum reads and writes this same field rather than keeping a
		/// copy of its own.
		/// </summary>
		CalriNo.LECDefinitions.UserInputPort	portNum = (CalriNo.LECDefinitions.UserInputPort)(uint)CalriNo.LECDefinitions.UserInputPort.UIPort_Input;
		CalriNo.LECDefinitions.TriggerMode		startTriggerMode = LECDefinitions.TriggerMode.TriggerMode_Edge;
		UInt32											waitTimeout = 0;
		/// <summary>
		/// Defaults to 10; the setter keeps it within 0 to 32767, and it is saved and copied even
		/// though the grid hides it.
		/// </summary>
		int												debounceTime = 10;
		bool											enableWaitingOutput = false;
								
		public LECWaitPort (LECJob owner):
			base(owner) { }
							
		public override string GetTypeName ()
		{
			return CalriNo.LocalizedStrings.LocStr.GetLocStr(3177);
		}

		//Image
		[Browsable(false)]
		public override string ImageKey
		{
			get { return "waitinputimage"; }
		}

		//Object Name
		[GlobalizedCategory("CAT1,3429")]
		public override string ObjectName
		{
			get { return this.objName; }
			set { this.objName = value; }
		}

		// Port number
		[Description("451"),
		GlobalizedCategory("CAT1,3429"),
		DisplayName("451"),
		ReadOnly(false),Browsable(true),
		TypeConverter(typeof(UserInputPortConverter))]
		public CalriNo.LECDefinitions.UserInputPort PortNum
		{
			get { return this.portNum; }
			set { this.portNum = value; }
		}
		
		// Port number
		[Description("451"),
		GlobalizedCategory("CAT1,3429"),
		DisplayName("451"),
		ReadOnly(false),Browsable(true),
		TypeConverter(typeof(SC1UserInputPortConverter))]
		public CalriNo.LECDefinitions.SC1UserInputPort SC1PortNum
		{
			// Maps the five ports both enums share by name; any other UserInputPort value is shown
			// as Input, while portNum itself keeps its value.
			get
			{
				switch (this.portNum)
				{
					case CalriNo.LECDefinitions.UserInputPort.UIPort_Port0:	return LECDefinitions.SC1UserInputPort.UIPort_Port0;			
					case CalriNo.LECDefinitions.UserInputPort.UIPort_Input:	return LECDefinitions.SC1UserInputPort.UIPort_Input;			
					case CalriNo.LECDefinitions.UserInputPort.UIPort_Gate:	return LECDefinitions.SC1UserInputPort.UIPort_Gate;			
					case CalriNo.LECDefinitions.UserInputPort.UIPort_xSync:	return LECDefinitions.SC1UserInputPort.UIPort_xSync;			
					case CalriNo.LECDefinitions.UserInputPort.UIPort_ySync:	return LECDefinitions.SC1UserInputPort.UIPort_ySync;			
					default: return LECDefinitions.SC1UserInputPort.UIPort_Input;
				}
			}
			
			// Any unmatched value stores Input. This property has no byte record of its own, so
			// the choice is saved only through PortNum.
			set
			{
				switch (value)
				{
					case LECDefinitions.SC1UserInputPort.UIPort_Port0:	this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_Port0; break;			
					case LECDefinitions.SC1UserInputPort.UIPort_Input:	this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_Input; break;			
					case LECDefinitions.SC1UserInputPort.UIPort_Gate:	this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_Gate; break;			
					case LECDefinitions.SC1UserInputPort.UIPort_xSync:	this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_xSync; break;			
					case LECDefinitions.SC1UserInputPort.UIPort_ySync:	this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_ySync; break;			
					default: this.portNum = CalriNo.LECDefinitions.UserInputPort.UIPort_Input; break;
				}
			}
		}
				
		//Edge/Level
		[Description("2429"),
		GlobalizedCategory("CAT1,3429"),
		DisplayName("2429"),
		ReadOnly(false),Browsable(true),
		TypeConverter(typeof(TriggerModeConverter))]
		public CalriNo.LECDefinitions.TriggerMode StartTriggerMode
		{
			get { return startTriggerMode; }
			set { startTriggerMode = value; }
		}		
		
		//WaitTimeout
		[Description("1096"),
		GlobalizedCategory("CAT1,3429"),
		DisplayName("1096"),
		ReadOnly(false),Browsable(true)]		
		public UInt32 WaitTimeout
		{
			get { return this.waitTimeout; }
			// Values above 1,000,000,000 are silently ignored and the previous timeout stays; this
			// also applies to values loaded from bytes, because the loader goes through this
			// setter.
			set
			{ 
				if ((value < 0)||(value > 1000000000))
					return ;
				this.waitTimeout = value;
			}
		}

		//EnableWaitingOutput	
		[GlobalizedCategory("CAT1,3429"),
		DisplayName("4065"),
		Description("4065"),
		TypeConverter(typeof(BooleanYesNoConverter)),
		ReadOnly(false),Browsable(true)]
		public bool EnableWaitingOutput
		{
			get {return this.enableWaitingOutput;}
			set {this.enableWaitingOutput=value;}
		}
		
		//DebounceTime
		[Browsable(false)]
		public int DebounceTime
		{
			get { return this.debounceTime; }
			set
			{
				// Out-of-range values such as -1 or 40000 are dropped, keeping the current
				// debounce time.
				if ((value < 0)||(value > 32767))
					return ;
				this.debounceTime = value;
			}
		}	
		
		//Notes
		[GlobalizedCategory("CAT1,3429")]
		public override string Notes
		{
			get { return this.objNotes; }
			set { this.objNotes = value; }
		}

		/// <summary>
		/// Adds one per record that PropertiesToBytes writes, five in all; SC1PortNum is not
		/// counted because it is never written. Keep this count in step with the writer when adding
		/// a property.
		/// </summary>
		protected override int NumProperties (int ACount)
		{
			// Set inputs
			ACount++;			// PortNum
			ACount++;			// StartTriggerMode
			ACount++;			// WaitTimeout
			ACount++;			// DebounceTime
			ACount++;			// EnableWaitingOutput

			return base.NumProperties(ACount);
		}
		
		// Convert the property array to bytes
		protected override CalriNo.LECDefinitions.LECResponse PropertyFromBytes (
			ref byte[]												byteArray,
			ref CalriNo.LECCommonLib.LECPropertyHeader		propRecord) 
		{
			//  PortNum
			if (propRecord.propertyName.Equals("PortNum")) 
			{
				// Reads an Int32 at the record's offset, matching the int cast used when writing;
				// the setter stores any value, including one outside the enum.
				this.PortNum = (LECDefinitions.UserInputPort) BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECDefinitions.LECResponse.Accepted;
			}
							
			//  StartTriggerMode
			if (propRecord.propertyName.Equals("StartTriggerMode")) 
			{
				this.StartTriggerMode = (LECDefinitions.TriggerMode) BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECDefinitions.LECResponse.Accepted;
			}
			
			//  WaitTimeout
			if (propRecord.propertyName.Equals("WaitTimeout")) 
			{
				// Goes through the WaitTimeout setter, so an over-limit value in the data leaves
				// the current timeout unchanged.
				this.WaitTimeout = BitConverter.ToUInt32 (byteArray, propRecord.dataOffset);
				return LECDefinitions.LECResponse.Accepted;
			}
			
			//  DebounceTime
			if (propRecord.propertyName.Equals("DebounceTime")) 
			{
				this.DebounceTime = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECDefinitions.LECResponse.Accepted;
			}

			//  EnableWaitingOutput
			if (propRecord.propertyName.Equals("EnableWaitingOutput")) 
			{
				// BitConverter.GetBytes(bool) writes a single byte, and ToBoolean reads one byte
				// back, treating any nonzero byte as true.
				this.EnableWaitingOutput = BitConverter.ToBoolean (byteArray, propRecord.dataOffset);
				return LECDefinitions.LECResponse.Accepted;
			}
			
			// Any name not matched above goes to the base class, which handles the inherited
			// properties and the response for unknown names.
			return base.PropertyFromBytes(ref byteArray, ref propRecord);			
		}
		
		// Convert the object from class to bytes
		protected override int PropertiesToBytes (
			ref byte[]												byteArray,
			ref int													jumpTableStart,
			ref int													propertiesStart,
			ref int													numProperties)
		{
			// Each property is turned into bytes and passed with its name to GetPropertyHeaders,
			// which advances the jump table, data position and count passed by ref; each record's
			// position follows from the ones before it.
			byte[] sendproperty = null;
			
			//  PortNum
			sendproperty = BitConverter.GetBytes ((int)this.PortNum);
			objutils.GetPropertyHeaders (ref byteArray, "", "PortNum", ref sendproperty, 0, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			//  StartTriggerMode
			sendproperty = BitConverter.GetBytes ((int)this.StartTriggerMode);
			objutils.GetPropertyHeaders (ref byteArray, "", "StartTriggerMode", ref sendproperty, 0, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			//  WaitTimeout
			sendproperty = BitConverter.GetBytes (this.WaitTimeout);
			objutils.GetPropertyHeaders (ref byteArray, "", "WaitTimeout", ref sendproperty, 0, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			//  DebounceTime
			sendproperty = BitConverter.GetBytes (this.DebounceTime);
			objutils.GetPropertyHeaders (ref byteArray, "", "DebounceTime", ref sendproperty, 0, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
				
			//  EnableWaitingOutput
			sendproperty = BitConverter.GetBytes (this.EnableWaitingOutput);
			objutils.GetPropertyHeaders (ref byteArray, "", "EnableWaitingOutput", ref sendproperty, 0, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// The base class appends its own records after these five, with the offsets already
			// advanced.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, 
				ref propertiesStart, ref numProperties);
		}

        /// <summary>
        /// The timeout's display name gets a milliseconds suffix. The product code then picks the
        /// port property: the first group shows SC1PortNum instead of PortNum and also hides the
        /// trigger mode, timeout and waiting-output flag, while the second group shows PortNum and
        /// leaves the others as they were. All remaining codes change nothing here.
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            //  WaitTimeout
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WaitTimeout",
                LocStr.GetLocStr((uint)StringID.IDS_WaitPort_WaitTimeout) +
                LECLibrary.DisplayMillisecondsString, ref this.instanceProperties);

            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.FOBA:
                case WinLaseProductCode.SC1Series:
                case WinLaseProductCode.FOBA_Multi:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortNum", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SC1PortNum", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartTriggerMode", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WaitTimeout", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableWaitingOutput", false, ref this.instanceProperties);
                    break;
                case WinLaseProductCode.EVRARIA:
                case WinLaseProductCode.SC2Series:
                case WinLaseProductCode.Simulator:
                case WinLaseProductCode.MarkingHead:
                case WinLaseProductCode.MarkingHead_MOPA:
                case WinLaseProductCode.M2_MOPA:
                case WinLaseProductCode.MS8020_MOPA:
                case WinLaseProductCode.MS8030_MOPA:
                case WinLaseProductCode.NWT_FL_DPSS_Series:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortNum", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SC1PortNum", false, ref this.instanceProperties);
                    break;
                case WinLaseProductCode.Oscillator:
                    break;
                case WinLaseProductCode.General:
                    break;
                default:
                    break;
            }

            base.ManageBrowsableProps(e);
        }


        internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NativeObjID_WaitPort;
		}
		
		/// <summary>
		/// Returns a new object with default settings under the given job; none of this object's
		/// values are copied.
		/// </summary>
		public override LECBase ShallowClone (LECJob parentJob)
		{
			return new LECWaitPort(parentJob);
		}

		//clone all data but ID and parent 
		public override LECBase CloneAsDefault()
		{	
			// Creates the copy under the same parent job and then copies the settings into it.
			LECBase newobj = new LECWaitPort(this.ParentJob);
			newobj.CopyAsDefault(this);
			return newobj;
		}
		
		public override void CopyAsDefault(LECBase obj)
		{
			// A source of another type leaves this object unchanged, and the base copy is skipped
			// as well.
			LECWaitPort copiedobj = obj as LECWaitPort;

			//cast was not successful
			if (copiedobj == null)
				return;

			this.PortNum = copiedobj.PortNum;
			this.StartTriggerMode = copiedobj.StartTriggerMode;
			this.WaitTimeout = copiedobj.WaitTimeout;
			this.DebounceTime = copiedobj.DebounceTime;
			this.EnableWaitingOutput = copiedobj.EnableWaitingOutput;

			// Base settings are copied after this class's own five fields.
			base.CopyAsDefault (obj);
		}
	}

	/// <summary>
	/// Every setting comes from LECSerialComm; this class differs only in the native type ID it
	/// reports and the type it clones to.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECCANBus : LECSerialComm
	{
		public LECCANBus (LECJob owner):
			base(owner) { }
	
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NativeObjID_CANBus;
		}
		
		public override LECBase ShallowClone (LECJob parentJob)
		{
			return new LECCANBus(parentJob);
		}

		//clone all data but ID and parent 
		public override LECBase CloneAsDefault()
		{	
			LECBase newobj = new LECCANBus(this.ParentJob);
			newobj.CopyAsDefault(this);
			return newobj;
		}
		
		public override void CopyAsDefault(LECBase obj)
		{
			// Holds no fields of its own, so copying is left entirely to the base.
			base.CopyAsDefault (obj);
		}
	}
	
}
