/*
 * A job step that waits on a user input port for a trigger edge, with a timeout, a debounce time
 * and an option to enable an output while waiting. Its settings are edited in a property grid and
 * stored as named binary properties. NumProperties, PropertiesToBytes and PropertyFromBytes each
 * handle the same five names and then defer to the base class. PropertyFromBytes and CopyAsDefault
 * assign through the property setters, so their range checks also apply to loaded and copied
 * values.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	[DefaultProperty("ObjectName")]
	public sealed class LECWaitPort : LECBaseFPGA
	{
        uint waitTimeout;
        bool enableWaitingOutput;
		/// <summary>
		/// Defaults to 10 until it is set or loaded.
		/// </summary>
		int debounceTime = 10;
        UserInputPort portNum = UserInputPort.port2;
        TriggerMode startTriggerMode = TriggerMode.Falling;
        public LECWaitPort(LECJob owner) : base(owner) {}

        public override string GetTypeName()
		{
			return LocStr.GetLocStr(3177);
		}
		
		[Browsable(false)]
		public override string ImageKey
		{
			get {return "waitinputimage";}
		}

		/// <summary>
		/// Overridden only to place the name in this object's category; the storage belongs to the
		/// base class.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,3429")]
		public override string ObjectName
		{
			get {return objName;}
			set {objName = value;}
		}		

		[TypeConverterAttribute(typeof(UserInputPortConverter)),
		DisplayName("451"),
		Description("451"),
		ReadOnly(false),
		Browsable(true),
        GlobalizedCategoryAttribute("CAT1,3429")]
        public UserInputPort PortNum
		{
			get{return portNum;}
			set{portNum = value;}
		}
		[Description("451"),
        Browsable(true),
        ReadOnly(false),
        GlobalizedCategoryAttribute("CAT1,3429"),
        DisplayName("451"),
        TypeConverterAttribute(typeof(SC1UserInputPortConverter))]
        public SC1UserInputPort SC1PortNum
        {
            get 
            {
                switch (portNum)
                {
                    case UserInputPort.port1:
                        return SC1UserInputPort.port1;
                    case UserInputPort.port2:
                        return SC1UserInputPort.port2;
                    case UserInputPort.port3:
                        return SC1UserInputPort.port3;
                    case UserInputPort.port4:
                        return SC1UserInputPort.port4;
                    case UserInputPort.port5:
                        return SC1UserInputPort.port5;
                    default: return SC1UserInputPort.port2;
                }
            }
            set
            {
                SC1UserInputPort val = value;

                switch (val)
                { 
                    case SC1UserInputPort.port1:
                        portNum = UserInputPort.port1;
                        break;
                    case SC1UserInputPort.port2:
                        portNum = UserInputPort.port2;
                        break;
                    case SC1UserInputPort.port3:
                        portNum = UserInputPort.port3;
                        break;
                    case SC1UserInputPort.port4:
                        portNum = UserInputPort.port4;
                        break;
                    case SC1UserInputPort.port5:
                        portNum = UserInputPort.port5;
                        break;
                    default:
                        portNum = UserInputPort.port2;
                        break;
                }
            }
        }

        [TypeConverterAttribute(typeof(TriggerModeConverter)),
		Description("2429"),
		DisplayName("2429"),
		Browsable(true),
		ReadOnly(false),
        GlobalizedCategoryAttribute("CAT1,3429")]
        public TriggerMode StartTriggerMode
        {
			get{return startTriggerMode;}
			set{startTriggerMode = value;}
		}

		[Browsable(true),
		Description("1096"),
		DisplayName("1096"),
		ReadOnly(false),
        GlobalizedCategoryAttribute("CAT1,3429")]
		public uint WaitTimeout
		{
			get {return waitTimeout;}
			set
            {
                // A value above 1000000000 is ignored without error and the previous timeout is
                // kept.
                if ( (value < 0) || (value > 1000000000) )
                    return;
                waitTimeout = value;
            }
		}
 
        [Description("4065"),
        DisplayName("4065"),
		TypeConverter(typeof(BooleanYesNoConverter)),
		Browsable(true),
		ReadOnly(false),
        GlobalizedCategoryAttribute("CAT1,3429")]
		public bool EnableWaitingOutput
		{
			get{return enableWaitingOutput;}
			set{enableWaitingOutput = value;}
		}

        /// <summary>
        /// Hidden from the property grid but still serialized and copied. Values outside 0 to 32767
        /// are ignored.
        /// </summary>
        [Browsable(false)]
        public int DebounceTime
		{
			get{return debounceTime;}
			set 
			{
				if ((value < 0) || (value > 32767)) return;
				debounceTime = value;
			}
		}		

		[GlobalizedCategoryAttribute("CAT1,3429")]
		public override string Notes
		{
			get {return objNotes;}
			set {objNotes = value;}
		}
		#region XML serialization
		/// <summary>
		/// Adds this class's five properties to the count before the base class adds its own, and
		/// must match the number that PropertiesToBytes writes.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			++ACount; //PortNum
            ++ACount; //StartTriggerMode
			++ACount; //WaitTimeout
			++ACount; //DebounceTime
            ++ACount; //Enabledwaitingoutput
            return base.NumProperties(ACount);
		}
		
		/// <summary>
		/// Finds the property by its exact stored name and reads its value at the record's data
		/// offset. Enums are read as 4-byte ints and the flag as a single byte. Any other name is
		/// passed to the base class.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
													ref LECPropertyHeader propRecord)
		{

			//PortNum
			if(propRecord.propertyName.Equals("PortNum"))
			{	
				PortNum = (UserInputPort )BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECResSuccess;

			}
            //StartTriggerMode
            else if (propRecord.propertyName.Equals("StartTriggerMode"))
            {
                StartTriggerMode = (TriggerMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECResSuccess;
            }
			// WaitTimeout
			else if(propRecord.propertyName.Equals("WaitTimeout"))
			{	
				WaitTimeout = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
					return LECResponse.LECResSuccess;
			}

			// DebounceTime
			else if(propRecord.propertyName.Equals("DebounceTime"))
			{	
				DebounceTime = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECResSuccess;
			}
			// EnabledWaitingOutput
			else if(propRecord.propertyName.Equals("EnableWaitingOutput"))
			{	
				EnableWaitingOutput = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECResSuccess;
			}
			return base.PropertyFromBytes(ref byteArray, ref propRecord);

		}//PropertyFromBytes
		
		/// <summary>
		/// Writes each value as a named header entry, with enums as 4-byte ints, the timeout as a
		/// 4-byte uint and the flag as one byte, and then lets the base class append its own
		/// properties. The names must match those in PropertyFromBytes for values to load again.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray,
											ref int jumpTableStart,
											ref int propertiesStart,
											ref int numProperties)
		{
			//PortNum
			byte [] propertyBuffer = null;
			propertyBuffer = BitConverter.GetBytes((int)PortNum);
			objutils.GetPropertyHeaders(ref byteArray, "", "PortNum", ref propertyBuffer, 0,
											ref jumpTableStart, ref propertiesStart, ref numProperties);
			//StartTriggerMode
			propertyBuffer = BitConverter.GetBytes((int)StartTriggerMode);
			objutils.GetPropertyHeaders(ref byteArray, "", "StartTriggerMode", ref propertyBuffer, 0,
				ref jumpTableStart, ref propertiesStart, ref numProperties);
			//WaitTimeout
			propertyBuffer = BitConverter.GetBytes(WaitTimeout);
			objutils.GetPropertyHeaders(ref byteArray, "", "WaitTimeout", ref propertyBuffer, 0,
											ref jumpTableStart, ref propertiesStart, ref numProperties);

			//DebounceTime
			propertyBuffer = BitConverter.GetBytes(DebounceTime);
			objutils.GetPropertyHeaders(ref byteArray, "", "DebounceTime", ref propertyBuffer, 0,
											ref jumpTableStart, ref propertiesStart, ref numProperties);
			//EnableWaitingOutput
			propertyBuffer = BitConverter.GetBytes(EnableWaitingOutput);
			objutils.GetPropertyHeaders(ref byteArray, "", "EnableWaitingOutput", ref propertyBuffer, 0,
											ref jumpTableStart, ref propertiesStart, ref numProperties);
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}//PropertiesToBytes
        #endregion
        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.kLECWaitPort;
        }
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECWaitPort(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            LECBase newObj = new LECWaitPort(ParentJob);
            newObj.CopyAsDefault(this);
            return newObj;
        }

        /// <summary>
        /// A source of another type returns at once without copying anything, including the base
        /// settings.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            LECWaitPort source = obj as LECWaitPort;
            if (source == null)
                return;

            // Assigns through the setters, so the same range checks apply as for user edits, and
            // then copies the base settings.
            PortNum = source.PortNum;
            StartTriggerMode = source.StartTriggerMode;
            WaitTimeout = source.WaitTimeout;
            DebounceTime = source.DebounceTime;
            EnableWaitingOutput = source.EnableWaitingOutput;
            
            base.CopyAsDefault(obj);
        }
    }
}
