/*
 * Defines a job element that holds one integer delay, shown in the grid with a microseconds
 * suffix, so the default of 1,000,000 is one second. The delay is saved and loaded as a named
 * property record. NumProperties counts it, and PropertiesToBytes writes it ahead of the base
 * class's properties. PropertyFromBytes picks it out by the same "TimeDelay" name and passes every
 * other name to the base. The clone methods build a new instance in a job and copy the delay
 * through CopyAsDefault.
 */
using System;
using System.ComponentModel;

using CalriNo.MarkerLib;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LECTimedelay.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECTimeDelay : LECBaseFPGA
	{
		#region Private variables

		private int timeDelay = 1000000;

		#endregion

		#region Constructors, Destructor

        public LECTimeDelay(LECJob owner)
            : base(owner)
        {
		}

		#endregion

		#region LocalizableObject interface

		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3179);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get
			{
				return "timedelayimage";
			}
		}
		
		[GlobalizedCategory("CAT1,979")]
		public override string ObjectName
		{
			get { return objName; }
			set { objName = value; }
		}

		#endregion

		#region Public properties

		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,979")]
		[DisplayName("691")]
		[Description("691")]
		[Browsable(true)]
		public int TimeDelay
		{
			get { return timeDelay;	}
			set 
			{
				// Values outside 1 to 100,000,000 are dropped without error and the old value
				// stays. This also applies to values read back from bytes.
				if(value < 1 || value > 100000000) return;  //not sure about max, but 100 seconds seems reasonable
				timeDelay = value; 
			}
		}
		
		#endregion

		#region Public Properties

		[GlobalizedCategory("CAT1,979")]
		public override string Notes
		{
			get { return this.objNotes; }
			set { this.objNotes = value; }
		}

		#endregion

		#region Protected methods

		protected override int NumProperties(int ACount)
		{
			// Adds one for the TimeDelay record that PropertiesToBytes writes, before the base
			// class adds its own count.
			ACount++;
            return base.NumProperties(ACount);
            
		}

		protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			if(propRecord.propertyName.Equals("TimeDelay"))
			{
				// Reads four bytes at dataOffset in the machine's byte order and assigns them
				// through the property, so the range check applies.
				TimeDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset) ;
				return LECResponse.kResponse_Ok;
			}
			return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}


		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte [] pData = null;
			pData = BitConverter.GetBytes(this.TimeDelay);

			// This name must match the one PropertyFromBytes checks, or a saved delay is not
			// restored.
			objutils.GetPropertyHeaders(ref byteArray, "", "TimeDelay", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			return base.PropertiesToBytes (ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);

		}
		
		#endregion

		#region Protected/internal Methods

		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TimeDelay", LocStr.GetLocStr(691) + LECLibrary.DisplayMicrosecondsString,
                ref this.instanceProperties);
			base.ManageBrowsableProps (e);
		}

		#endregion
		#region internal Methods

		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.kLaserTimedelay;
		}

		#endregion
		#region ICloneable Members

		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Returns a new element with the default delay; nothing is copied from this one.
			return new LECTimeDelay(parentJob);
		}

        public override LECBase CloneAsDefault()
        {
            LECBase cloneChild = (LECBase) new LECTimeDelay(ParentJob);

            cloneChild.CopyAsDefault(this);
            
            return cloneChild;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            LECTimeDelay src = obj as LECTimeDelay;
            
            // A source of any other type returns here, so the base class copy is skipped as well.
            if(null == src)
                return;

            TimeDelay = src.TimeDelay;    

            // Now let our base class copy what it is supposed to.
            base.CopyAsDefault(obj);
        }

		#endregion
	}
}
