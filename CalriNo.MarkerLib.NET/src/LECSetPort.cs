/*
 * Models a job step that drives a user output port, holding an action, a port, a pulse duration
 * and a data word, and exposing them to a property grid. Two sets of properties read and write the
 * same action and port fields, one set for each family of controller models. ManageBrowsableProps
 * picks which of those properties the grid shows, from the current action and the product code.
 * PropertiesToBytes writes the four settings as named 4-byte records ahead of the base class's
 * records, and PropertyFromBytes reads them back by name through the property setters, so setter
 * rules also apply on load.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET {
	[DefaultProperty("ObjectName")]
	public sealed class LECSetPort : LECBaseFPGA {

		#region CLASS VARIABLES
		/// <summary>
		/// Backing field for both LECPortAction and PortActionSC1; until something is assigned it
		/// holds the enum's zero value.
		/// </summary>
		private PortAction lecPortAction;
		/// <summary>
		/// Shared by PortNum and SC1PortNum, so a change through either property shows up in the
		/// other.
		/// </summary>
		private UserOutputPort portNum = UserOutputPort.uPortUserOut1;
		private UserOutputWord dataWord;
		/// <summary>
		/// The default of 1000000 lies inside the 1 to 100000000 range that the PulseDuration
		/// setter accepts.
		/// </summary>
		private int pulseDuration = 1000000;
		#endregion CLASS VARIABLES

		#region CONSTRUCTORS
		public LECSetPort(LECJob owner) : base(owner) { }
		public override string GetTypeName() { return LocStr.GetLocStr(3178); }
		#endregion CONSTRUCTORS

		#region PROPERTIES
		[Browsable(false)]
		public override string ImageKey { get { return "setoutputimage"; } }

		[GlobalizedCategory("CAT1,3427")]
		public override string ObjectName {
			get { return objName; }
			set { objName = value; }
		}

		[Description("453")]
		[DisplayName("453")]
		[TypeConverter(typeof(PortActionConverter))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public PortAction LECPortAction {
			get { return lecPortAction; }
			set { lecPortAction = value; }
		}

		[Description("453")]
		[DisplayName("453")]
		[TypeConverter(typeof(SC1PortActionConverter))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public SC1PortAction PortActionSC1 {
			// Only SetLow and SetHigh have counterparts here; any other action, such as Pulse or
			// SetWord, reads as sc1_SetLow while lecPortAction itself stays unchanged.
			get {
				switch(lecPortAction) {
					case	PortAction.SetLow	:	return SC1PortAction.sc1_SetLow;
					case	PortAction.SetHigh		:	return SC1PortAction.sc1_SetHigh;
					default								:	return SC1PortAction.sc1_SetLow;
				}
			}
			// Any write replaces the stored action, so setting this on an object whose action was
			// Pulse or SetWord turns it into SetLow or SetHigh; values other than the two named
			// ones fall back to SetLow.
			set {
				switch(value) {
					case	SC1PortAction.sc1_SetLow	:	lecPortAction = PortAction.SetLow;	break;
					case	SC1PortAction.sc1_SetHigh	:	lecPortAction = PortAction.SetHigh;	break;
					default								:	lecPortAction = PortAction.SetLow;	break;
				}
			}
		}

		[Description("451")]
		[DisplayName("451")]
		[TypeConverter(typeof(UserOutputPortConverter))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public UserOutputPort PortNum {
			get { return portNum; }
			set { portNum = value; }
		}

		[Description("451")]
		[DisplayName("451")]
		[TypeConverter(typeof(SC1UserOutputPortConverter))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public SC1UserOutputPort SC1PortNum {
			// Maps the first four user outputs one to one; any other stored port reads as
			// sc1PortUserOut1 without altering portNum.
			get {
				switch(portNum) {
					case UserOutputPort.uPortUserOut1:	return SC1UserOutputPort.sc1PortUserOut1;
					case UserOutputPort.uPortUserOut2:	return SC1UserOutputPort.sc1PortUserOut2;
					case UserOutputPort.uPortUserOut3:	return SC1UserOutputPort.sc1PortUserOut3;
					case UserOutputPort.uPortUserOut4:	return SC1UserOutputPort.sc1PortUserOut4;
					default							:	return SC1UserOutputPort.sc1PortUserOut1;
				}
			}
			// Unrecognised values store uPortUserOut1, so this setter only ever yields one of the
			// first four ports.
			set {
				switch(value) {
					case SC1UserOutputPort.sc1PortUserOut1:	portNum = UserOutputPort.uPortUserOut1;	break;
					case SC1UserOutputPort.sc1PortUserOut2:	portNum = UserOutputPort.uPortUserOut2;	break;
					case SC1UserOutputPort.sc1PortUserOut3:	portNum = UserOutputPort.uPortUserOut3;	break;
					case SC1UserOutputPort.sc1PortUserOut4:	portNum = UserOutputPort.uPortUserOut4;	break;
					default								:	portNum = UserOutputPort.uPortUserOut1;	break;
				}
			}
		}

		[Description("236")]
		[DisplayName("236")]
		[TypeConverter(typeof(TimeDurationConverter))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int PulseDuration {
			get { return pulseDuration; } 
			// Out-of-range values are dropped and the previous value kept, with no error: for
			// example, 0 or 200000000 leaves the default 1000000 in place.
			set { if((value < 1) || (value > 100000000)) return; pulseDuration = value; }
		}

		[Description("4034")]
		[DisplayName("4034")]
		[TypeConverterAttribute(typeof(UserOutputWordConverter))]
		[EditorAttribute(typeof(UserOutputWordEditor), typeof(UITypeEditor))]
		[GlobalizedCategoryAttribute("CAT1,3427")]
		[Browsable(true)]
		[ReadOnly(false)]
		public UserOutputWord DataWord {
			get { return dataWord; }
			set { dataWord = value; }
		}

		[GlobalizedCategoryAttribute("CAT1,3427")]
		public override string Notes {
			get { return objNotes; }
			set { objNotes = value; }
		}
		#endregion PROPERTIES

		#region SAVING AND LOADING PROPERTIES
		/// <summary>
		/// The four increments must match the four records that PropertiesToBytes writes; adding a
		/// saved setting means changing both methods.
		/// </summary>
		protected override int NumProperties(int ACount) {
			ACount++;	// portaction
			ACount++;	// portnum
			ACount++;	// pulseduration
			ACount++;	// dataword
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Records are matched on exact property name, and each value is read as a 4-byte integer
		/// at the record's data offset; names not handled here pass on to the base class.
		/// </summary>
		protected override	LECResponse	PropertyFromBytes(ref byte[]byteArray, ref LECPropertyHeader propRecord) {
			if(propRecord.propertyName.Equals("LECPortAction")) {
				// The integer is cast straight to the enum, so whatever number was stored becomes
				// the action as is.
				LECPortAction = (PortAction) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.Ok;
			} else if(propRecord.propertyName.Equals("PortNum")) {
				PortNum = (UserOutputPort) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.Ok;
			} else if(propRecord.propertyName.Equals("PulseDuration")) {
				// Assigning through the setter means a stored duration outside 1 to 100000000 is
				// ignored and the current value, normally the default, remains.
				PulseDuration = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.Ok;
			} else if(propRecord.propertyName.Equals("DataWord")) {
				DataWord = (UserOutputWord) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.Ok;
			}
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		/// <summary>
		/// Each setting is written as a 4-byte integer under a name that must equal the string
		/// PropertyFromBytes compares against, otherwise the value would not be read back; base
		/// records follow these four.
		/// </summary>
		protected override	int	PropertiesToBytes(ref byte[]byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
			byte[] b = null;
			b = BitConverter.GetBytes((int)LECPortAction);
			objutils.GetPropertyHeaders(ref byteArray, "", "LECPortAction", ref b, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			b = BitConverter.GetBytes((int)PortNum);
			objutils.GetPropertyHeaders(ref byteArray, "", "PortNum", ref b, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			b = BitConverter.GetBytes(PulseDuration);
			objutils.GetPropertyHeaders(ref byteArray, "", "PulseDuration", ref b, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			b = BitConverter.GetBytes((int)DataWord);
			objutils.GetPropertyHeaders(ref byteArray, "", "DataWord", ref b, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion SAVING AND LOADING PROPERTIES

		#region OTHER
		/// <summary>
		/// PulseDuration is shown only for the Pulse action and DataWord only for SetWord, and the
		/// duration's label gets the milliseconds suffix appended; the product-code switch below
		/// can override these choices.
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e) {
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PulseDuration", LocStr.GetLocStr(236) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseDuration", (LECPortAction == PortAction.Pulse), ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DataWord", (LECPortAction == PortAction.SetWord), ref instanceProperties);
			// Reduced-set models hide the full action, port, pulse and word settings, overriding
			// the pulse and word choices made just above. The Belvevo and Max_Scan models change
			// nothing, so only the pulse and word visibility set above applies.
			switch(LECLibrary.ProductCode) {
				case WinLaseProductCode.LS100:
				case WinLaseProductCode.SC1:
				case WinLaseProductCode.Compact:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortNum", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SC1PortNum", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortActionSC1", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LECPortAction", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseDuration", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DataWord", false, ref instanceProperties);
					break;
				case WinLaseProductCode.LS500:
				case WinLaseProductCode.LW500:
				case WinLaseProductCode.LW1500:
				case WinLaseProductCode.SC2:
				case WinLaseProductCode.Super_Scan_5:
				case WinLaseProductCode.LW500DOB:
				case WinLaseProductCode.LSM:
				case WinLaseProductCode.LMM_FPGA:
				case WinLaseProductCode.OCX_API_Demo:
					// PortNum is shown for every action except SetWord, and only the full action
					// and port properties are offered, never the SC1 pair.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortNum", (LECPortAction != PortAction.SetWord), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SC1PortNum", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PortActionSC1", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LECPortAction", true, ref instanceProperties);
					break;
				case WinLaseProductCode.Belvevo: break;
				case WinLaseProductCode.Max_Scan: break;
			}

			// The base class runs after this class has set its own visibility flags.
			base.ManageBrowsableProps(e);
		}
		internal override void GetType(ref NativeObjID objType) { objType = NativeObjID.lecSetOutputObject; }
		/// <summary>
		/// Builds a new object with default settings; unlike CloneAsDefault, nothing is copied from
		/// this object.
		/// </summary>
		public override LECBase ShallowClone(LECJob parentJob) { return new LECSetPort(parentJob); }
		/// <summary>
		/// The copy is attached to this object's parent job, and CopyAsDefault fills in its
		/// settings.
		/// </summary>
		public override LECBase CloneAsDefault() {
			LECBase newClone = new LECSetPort(this.ParentJob);
			newClone.CopyAsDefault(this);
			return newClone;
		}
		public override void CopyAsDefault(LECBase obj) {
			// A source that is not an LECSetPort makes the method return at once, so not even the
			// base-class settings are copied.
			LECSetPort aObj = obj as LECSetPort;
			if(aObj == null) return;
			this.LECPortAction = aObj.LECPortAction;
			this.PortNum = aObj.PortNum;
			// Copying through the setter keeps the 1 to 100000000 rule, so a value that satisfied
			// it on the source is carried over unchanged.
			this.PulseDuration = aObj.PulseDuration;
			this.DataWord = aObj.DataWord;
			base.CopyAsDefault(obj);
		}
		#endregion OTHER
	}
}
