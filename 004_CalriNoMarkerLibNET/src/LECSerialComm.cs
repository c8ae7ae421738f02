/*
 * Stores the settings of a serial-communication job object, namely the text to send, the expected
 * reply, a script file name, and the wait and line-ending options, and converts them to and from a
 * named-property byte stream. Each field backs a public property shown in a property grid.
 * NumProperties, PropertiesToBytes and PropertyFromBytes must stay in step: each handles the same
 * eight names and then hands on to the base class, so a new setting has to be added to all three.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using System.Text;

namespace CalriNo.MarkerLib.NET
{
	public class LECSerialComm : LECBase
	{
		private bool useScriptFile        = false;
		private bool waitForResponse      = false;
		private int  waitTimeout          = 0;
		private bool appendLineFeed       = false;
		private bool appendCarriageReturn = false;
		private string transmitString     = "";
		private string responseString     = "";
		private string scriptFileName     = "";

		/// <summary>
		/// Protected, so only subclasses such as LECRS232 create instances; every setting starts at
		/// false, zero or an empty string.
		/// </summary>
		protected LECSerialComm(LECJob owner) : base(owner)
		{
		}

		//Abstract Methods
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3181);
		}

		//Properties
		[Browsable(false)]
		public override string ImageKey
		{ 
			get 
			{
				return "serialcommimage";
			} 
		}

		/// <summary>
		/// Overridden only to attach the category attribute; the value lives in the base field
		/// objName.
		/// </summary>
		[GlobalizedCategory("CAT1,2007")]
		public override string ObjectName
		{ 
			get 
			{
				return objName;
			} 
			set 
			{
				objName = value;			
			}
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3319")]
		[Description("3319")]
		[GlobalizedCategory("CAT1,2007")]
		public string TransmitString 
		{
			get 
			{
				return transmitString;
			}
			set 
			{
				transmitString = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2040")]
		[Description("2040")]
		[GlobalizedCategory("CAT1,2007")]
		public string ResponseString 
		{
			get 
			{
				return responseString;
			}
			set 
			{
				responseString = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1559")]
		[Description("1559")]
		[GlobalizedCategory("CAT1,2007")]
		public string ScriptFileName 
		{
			get 
			{
				return scriptFileName;
			}
			set 
			{
				scriptFileName = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3318")]
		[Description("3318")]
		[GlobalizedCategory("CAT1,2007")]
		[TypeConverter(typeof(BooleanUseScriptConverter))]
		public bool UseScriptFile 
		{
			get 
			{
				return useScriptFile;
			}
			set 
			{
				useScriptFile = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2043")]
		[Description("2043")]
		[GlobalizedCategory("CAT1,2007")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool WaitForResponse 
		{
			get 
			{
				return waitForResponse;
			}
			set 
			{
				waitForResponse = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1096")]
		[Description("1096")]
		[GlobalizedCategory("CAT1,2007")]
		public int WaitTimeout 
		{
			get 
			{
				return waitTimeout;
			}
			set 
			{
				// Out-of-range values are dropped silently and the old value stays, so setting
				// 40000 leaves waitTimeout unchanged. The accepted range 0 to 32767 is the signed
				// 16-bit maximum.
				if((value < 0) || (value > 32767))
					return;
				waitTimeout = value;			
			}			
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2392")]
		[Description("2392")]
		[GlobalizedCategory("CAT1,2007")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool AppendLineFeed 
		{
			get 
			{
				return appendLineFeed;
			}
			set 
			{
				appendLineFeed = value;			
			}		
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2391")]
		[Description("2391")]
		[GlobalizedCategory("CAT1,2007")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool AppendCarriageReturn 
		{
			get 
			{
				return appendCarriageReturn;
			}
			set 
			{
				appendCarriageReturn = value;			
			}		
		}

		//Notes field
		[GlobalizedCategory("CAT1,2007")]	
		public override string Notes
		{
			get
			{
				return objNotes;
			}
			set
			{
				objNotes = value;
			}
		}
	

		//Protected Methods
		protected override int NumProperties(int ACount)
		{
			// The eight increments must match the eight headers written by PropertiesToBytes; the
			// base then adds its own count.
			ACount++;  //TransmitString
			ACount++;  //ResponseString
			ACount++;  //ScriptFileName
			ACount++;  //UseScriptFile
			ACount++;  //WaitForResponse
			ACount++;  //WaitTimeout
			ACount++;  //AppendLineFeed
			ACount++;  //AppendCarriageReturn
			return base.NumProperties(ACount);
		}
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Names are compared exactly and case-sensitively against those written by
			// PropertiesToBytes.
			if (propRecord.propertyName.Equals("TransmitString"))
			{
				UnicodeEncoding enc = new UnicodeEncoding();
				// UnicodeEncoding is UTF-16 little-endian, and GetBytes writes no byte-order mark,
				// so size is twice the character count, for example 6 bytes for "abc".
				TransmitString = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
			}
			else if (propRecord.propertyName.Equals("ResponseString"))
			{
				UnicodeEncoding enc = new UnicodeEncoding();
				ResponseString = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
			}
			else if (propRecord.propertyName.Equals("ScriptFileName"))
			{
				UnicodeEncoding enc = new UnicodeEncoding();
				ScriptFileName = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
			}
			else if (propRecord.propertyName.Equals("UseScriptFile"))
				UseScriptFile = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("WaitForResponse"))
				WaitForResponse = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("WaitTimeout"))
				WaitTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("AppendLineFeed"))
				AppendLineFeed = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("AppendCarriageReturn"))
				AppendCarriageReturn = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else
			{
				// Any name not handled here goes to the base class, whose response is returned
				// unchanged.
				return(base.PropertyFromBytes(ref byteArray, ref propRecord));
			}
			return LECResponse.lsOK;
		}
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// The three by-ref positions and the property count are carried from each
			// GetPropertyHeaders call to the next and then to the base, so the order of the calls
			// fixes the order of the entries.
			Byte[] byteData = null;

			UnicodeEncoding enc = new UnicodeEncoding();
			byteData = enc.GetBytes(TransmitString);
			objutils.GetPropertyHeaders(ref byteArray, "", "TransmitString", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			enc = new UnicodeEncoding();
			byteData = enc.GetBytes(ResponseString);
			objutils.GetPropertyHeaders(ref byteArray, "", "ResponseString", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			enc = new UnicodeEncoding();
			byteData = enc.GetBytes(ScriptFileName);
			objutils.GetPropertyHeaders(ref byteArray, "", "ScriptFileName", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// A bool becomes a single byte and an int becomes four bytes, which matches what
			// PropertyFromBytes reads back.
			byteData = BitConverter.GetBytes(UseScriptFile);
			objutils.GetPropertyHeaders(ref byteArray, "", "UseScriptFile", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			byteData = BitConverter.GetBytes(WaitForResponse);
			objutils.GetPropertyHeaders(ref byteArray, "", "WaitForResponse", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			byteData = BitConverter.GetBytes(WaitTimeout);
			objutils.GetPropertyHeaders(ref byteArray, "", "WaitTimeout", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			byteData = BitConverter.GetBytes(AppendLineFeed);
			objutils.GetPropertyHeaders(ref byteArray, "", "AppendLineFeed", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			byteData = BitConverter.GetBytes(AppendCarriageReturn);
			objutils.GetPropertyHeaders(ref byteArray, "", "AppendCarriageReturn", ref byteData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			return(base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties));
		}

		//Public Methods
		public override void CopyAsDefault(LECBase obj)
		{
			// Adds nothing to the base copy, so the eight settings of this class are not copied by
			// this method.
			base.CopyAsDefault(obj);
		}

	}
}
