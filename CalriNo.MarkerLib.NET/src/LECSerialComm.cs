using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET; 

namespace CalriNo.MarkerLib.NET
{
	public class LECSerialComm : LECBase
	{
		/// <summary>
		/// Protected, so instances come only from subclasses such as LECRS232. All eight serial
		/// fields start at their initializers: empty strings, false flags and a zero timeout.
		/// </summary>
		protected LECSerialComm(LECJob owner) : base(owner)
		{
		}

		/// <summary>
		/// These eight fields are exactly the ones counted in NumProperties, written in
		/// PropertiesToBytes and read back in PropertyFromBytes. Adding a field means changing all
		/// three methods.
		/// </summary>
		private string transmitString = "";
		private string responseString = "";
		private string scriptFileName = "";
		private bool useScriptFile = false;
		private bool waitForResponse = false;
		private int waitTimeout = 0;
		private bool appendLineFeed = false;
		private bool appendCarriageReturn = false;

		public override string GetTypeName()
		{
			// The type name is looked up by id in the localized string table rather than stored as
			// a literal.
			return LocStr.GetLocStr(3181);
		}

		/// <summary>
		/// Browsable(false) keeps the image key out of the PropertyGrid while code can still read
		/// it.
		/// </summary>
		[Browsable(false)]
		public override string ImageKey
		{
			get { return "serialcommimage"; }
		}

		[GlobalizedCategory("CAT1,2007")]
		public override string ObjectName
		{
			get { return objName; }
			set { objName = value; }
		}

		[DisplayName("3319"), Description("3319"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007")]
		public string TransmitString
		{
			get { return transmitString; }
			set
			{
				transmitString = value;
			}
		}

		[DisplayName("2040"), Description("2040"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007")]
		public string ResponseString
		{
			get { return responseString; }
			set	{ responseString = value; }
		}
		
		[DisplayName("1559"), Description("1559"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007")]
		public string ScriptFileName
		{
			get { return scriptFileName;	}
			set
			{
				scriptFileName = value;
			}
		}

		[DisplayName("3318"), Description("3318"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007"), TypeConverter(typeof(BooleanUseScriptConverter))]
		public bool UseScriptFile
		{
			get { return useScriptFile;	}
			set	{	useScriptFile = value; }
		}

		[DisplayName("2043"), Description("2043"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007"), TypeConverter(typeof(BooleanYesNoConverter))]
		public bool WaitForResponse
		{
			get { return waitForResponse;	}
			set
			{
				waitForResponse = value; 
			}
		}

		[DisplayName("1096"), Description("1096"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007")]
		public int WaitTimeout
		{
			get { return waitTimeout;	}
			// Values outside 0 to 32767 inclusive are ignored and the previous value stays, so
			// setting -1 or 40000 leaves the timeout unchanged. This also applies when loading,
			// because PropertyFromBytes assigns through this setter.
			set { if ((value >= 0) && (value <= 32767))
							waitTimeout = value; }
		}

		[DisplayName("2392"), Description("2392"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007"), TypeConverter(typeof(BooleanYesNoConverter))]
		public bool AppendLineFeed
		{
			get { return appendLineFeed; }
			set
			{
				appendLineFeed = value;
			}
		}

		[DisplayName("2391"), Description("2391"), ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,2007"), TypeConverter(typeof(BooleanYesNoConverter))]
		public bool AppendCarriageReturn
		{
			get { return appendCarriageReturn; }
			set
			{
				appendCarriageReturn = value;
			}
		}

		[GlobalizedCategory("CAT1,2007")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		protected override int NumProperties(int ACount)
		{
			// Each increment stands for one record that PropertiesToBytes writes, so this count
			// must stay equal to the number of GetPropertyHeaders calls there. The base then adds
			// its own properties to the running total.
			ACount++; // TransmitString
			ACount++; // ResponseString
			ACount++; // ScriptFileName
			ACount++; // UseScriptFile
			ACount++; // WaitForResponse
			ACount++; // WaitTimeout
			ACount++; // AppendLineFeed
			ACount++; // AppendCarriageReturn
			return base.NumProperties(ACount);
		}

		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Property names are matched with case-sensitive ordinal Equals, so a stored name must
			// have exactly the spelling used in PropertiesToBytes.
			LECResponse retcd = new LECResponse();

			// Strings are decoded as UTF-16 little-endian, and size is a byte count: "AB" was
			// stored as the four bytes 41 00 42 00, so size 4 gives two characters. Each value is
			// assigned through its public setter, so the WaitTimeout range check applies here too.
			if(propRecord.propertyName.Equals("TransmitString")) TransmitString = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("ResponseString")) ResponseString = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("ScriptFileName")) ScriptFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("UseScriptFile")) UseScriptFile = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("WaitForResponse")) WaitForResponse = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("WaitTimeout")) WaitTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("AppendLineFeed")) AppendLineFeed = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("AppendCarriageReturn")) AppendCarriageReturn = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else
				return base.PropertyFromBytes(ref byteArray, ref propRecord);
		
			// Reached only when one of this class's names matched. Any other name has already
			// returned the base class's result.
			retcd = LECResponse.SUCCESS;
			return retcd;
		}

		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] propertyArray = null;
						
				// Strings are written as UTF-16 little-endian with no byte order mark. Each
				// boolean is the single byte from BitConverter, and WaitTimeout is four bytes in
				// the machine's byte order. PropertyFromBytes reads each one back with the
				// matching decoder.
				propertyArray = new UnicodeEncoding().GetBytes(TransmitString);
				// The same ref cursors pass through all eight calls in turn and then into the base
				// call. As a result, this class's records are handled before the base class's.
				objutils.GetPropertyHeaders(ref byteArray, "","TransmitString", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = new UnicodeEncoding().GetBytes(ResponseString);
                objutils.GetPropertyHeaders(ref byteArray, "", "ResponseString", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = new UnicodeEncoding().GetBytes(ScriptFileName);
                objutils.GetPropertyHeaders(ref byteArray, "", "ScriptFileName", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = BitConverter.GetBytes(UseScriptFile);
                objutils.GetPropertyHeaders(ref byteArray, "", "UseScriptFile", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = BitConverter.GetBytes(WaitForResponse);
                objutils.GetPropertyHeaders(ref byteArray, "", "WaitForResponse", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = BitConverter.GetBytes(WaitTimeout);
                objutils.GetPropertyHeaders(ref byteArray, "", "WaitTimeout", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = BitConverter.GetBytes(AppendLineFeed);
                objutils.GetPropertyHeaders(ref byteArray, "", "AppendLineFeed", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
                propertyArray = BitConverter.GetBytes(AppendCarriageReturn);
                objutils.GetPropertyHeaders(ref byteArray, "", "AppendCarriageReturn", ref propertyArray, (Int16)0, ref jumpTableStart, ref propertiesStart, ref numProperties);
							
				return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
		}

        /// <summary>
        /// Only the base class's copy runs in this override.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }
    }

	[DefaultProperty("ObjectName")]
	public sealed class LECRS232 : LECSerialComm
	{
        /// <summary>
        /// Passes the owning job straight through to the LECSerialComm constructor.
        /// </summary>
        public LECRS232(LECJob owner)
            : base(owner)
        {
        }

        #region OVERRIDE_SECTION
        internal override void GetType(ref LECDefinitions.NativeObjID objType)
        {
            // Reports the native object kind through the ref parameter. This value is what marks
            // the object as RS232 among other LECBase types.
            objType = NativeObjID.RS232;
        }

        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Creates a new object under parentJob without copying any values from this one. Every
            // serial setting therefore starts at its field initializer.
            return new LECRS232(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            // The new object is created under this object's ParentJob, and CopyAsDefault then
            // takes its defaults from this instance.
            LECBase retObj = new LECRS232(ParentJob);
            retObj.CopyAsDefault(this);
            return retObj;
        }

        /// <summary>
        /// Forwards to LECSerialComm, whose override in turn forwards to LECBase.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }
        #endregion
    }
}
