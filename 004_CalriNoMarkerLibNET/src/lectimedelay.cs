/*
 * Represents a time delay step in a job whose only setting of its own is TimeDelay. For
 * serialization, NumProperties counts it by adding one, PropertiesToBytes writes its header before
 * the inherited properties, and PropertyFromBytes reads it back by name. CopyAsDefault copies it,
 * and the native type id is NMBPCTimeDelayLinear.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	[DefaultProperty("ObjectName")]
	public sealed class LECTimeDelay : LECBaseFPGA
	{
		private int timeDelay = 1000000;

		public LECTimeDelay(LECJob owner) : base(owner)
		{
		}

		public override string GetTypeName()
		{
			return	LocStr.GetLocStr(3179);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get{return "timedelayimage";}
		}
		
		[GlobalizedCategory("CAT1,979")]
		public override string ObjectName
		{
			get {return this.objName;}
			set {this.objName = value;}
		}
		
		[GlobalizedCategory("CAT1,979"), Browsable(true), ReadOnly(false),
		DisplayName("691"), Description("691")]
		public int TimeDelay
		{
			get {return this.timeDelay;}
			set 
			{
				// Values outside 1 to 100000000 are dropped silently and the previous value stays,
				// so 0 or a negative number leaves the default of 1000000 in place.
				if ( (value < 1) || (value > 100000000) ) 
					return;
				
				this.timeDelay = value;
			}
		}

		[GlobalizedCategory("CAT1,979")]
		public override string Notes
		{
			get {return this.objNotes;}
			set {this.objNotes = value;}
		}

		
		protected override int NumProperties(int ACount)	// props: TimeDelay + inherited properties
		{
			ACount++;
			return base.NumProperties(ACount);
		}


		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			int iVal;

			if (propRecord.propertyName.Equals("TimeDelay"))
			{
				iVal = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				// Assigning through the property applies the same range check, so a stored value
				// out of range is ignored and NO_ERROR is still returned.
				this.TimeDelay = iVal;
				return LECResponse.NO_ERROR;

			}
			else
				return base.PropertyFromBytes(ref byteArray, ref propRecord);

		}


		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] abVal = null;

			abVal = BitConverter.GetBytes(this.TimeDelay);
			objutils.GetPropertyHeaders(ref byteArray, "", "TimeDelay", ref abVal, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}

		
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NMBPCTimeDelayLinear;
		}


		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECTimeDelay(parentJob);
		}

		public override LECBase CloneAsDefault()
		{
			LECBase rObj = new LECTimeDelay(this.ParentJob);
			rObj.CopyAsDefault(this);
			return rObj;
		}

		public override void CopyAsDefault(LECBase obj)
		{
			LECTimeDelay src	 = obj as LECTimeDelay;

			// A source of another type is ignored entirely, so neither TimeDelay nor the inherited
			// values are copied.
			if (src == null)
				return;
			
			this.TimeDelay		    = src.TimeDelay;

			base.CopyAsDefault(obj);
		}
	}
}
