using System;
using lib = CalriNo.MarkerLib.NET;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;

using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using CalriNo.NativeMethods;

namespace CalriNo.MarkerLib.NET 
{
	/// <summary>
	/// LECLoopControl. Used to specify Loop flow in job? Ends Loop on an end job control
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECLoopControl : LECBase
	{
		#region constructors

		/// <summary>
		/// Initializes a new instance of the LECLoopControl class. 
		/// </summary>
		/// <param name="owner"></param>
		public LECLoopControl(LECJob owner):base(owner)
		{
		}
		
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3233);
		}
		#endregion

		#region attributes

		/// <summary>
		/// Defaults to 1. The setter rejects negatives, but nothing here checks the upper bound
		/// against the job's length.
		/// </summary>
		private int	goToIndex = 1;							//Index in job of the GoTo, beg or end job cmd, zero based

		private int numLoopCycles = 1;				//Number of times to loop

		#endregion

		#region Properties
		
		/// <summary>
		/// Gets the image key.
		/// </summary>
		/// <value>The image key.</value>
		[Browsable(false)]
		public override string ImageKey
		{
			get
			{
				return "loopcontrolimage";
			}
		}
		
		[GlobalizedCategory("CAT1,3233")]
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
			
		/// <summary>
		/// Index in job object collection for the destination job command. Valid for goto, begloop, or endloop job commands.
		/// </summary>
		[Browsable(true),
		GlobalizedCategory("CAT1,3233"),
		ReadOnly(false),
		DisplayName("3947"),
		Description("3947")]
		public int GoToIndex
		{
			get
			{
				return goToIndex;
			}
			set
			{
				//Check range.
				if( value < 0 )
					return;

				goToIndex = value;
			}
		}

		/// <summary>
		/// Number of times to loop.
		/// </summary>
		[Browsable(true),
		ReadOnly(false),
		DisplayName("3946"),
		Description("3946"),
		GlobalizedCategory("CAT1,3233")]
		public int NumLoopCycles
		{
			get
			{
				return numLoopCycles;
			}
			set
			{
				// Values outside 1..100000 are dropped without an error, so a bad byte stream
				// leaves the previous count.
				if( value < 1 || value > 100000 )
					return;

				numLoopCycles = value;
			}
		}


		[GlobalizedCategory("CAT1,3233")]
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

		#endregion

		#region Serialization functions

		/// <summary>
		/// Adds two because this class serializes exactly two properties, NumLoopCycles and
		/// GoToIndex. Keep this count in step with PropertiesToBytes.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			ACount++;
			ACount++;
			//call base class function to add base members
			return base.NumProperties(ACount);
		}

		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref CalriNo.LECCommonLib.LECPropertyHeader propRecord)
		{
			// The names must match the strings written in PropertiesToBytes. Each value is a
			// 4-byte Int32 read at the header's data offset.
			if (propRecord.propertyName.Equals("NumLoopCycles"))
			{
				// This goes through the property setter, so an out-of-range stored value is
				// ignored.
				NumLoopCycles = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LCOM_ERR_SUCCESS;
			}
			if (propRecord.propertyName.Equals("GoToIndex"))
			{
				GoToIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LCOM_ERR_SUCCESS;
			}

			// Any name not handled here is passed to the base class.
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			Byte[] arr = null; 
			// Each value is written as a 4-byte Int32 in the machine's byte order, which
			// BitConverter uses.
			arr = BitConverter.GetBytes(NumLoopCycles);
			lib.objutils.GetPropertyHeaders(ref byteArray,"","NumLoopCycles",ref arr,0,ref jumpTableStart, ref propertiesStart, ref numProperties);

			arr = BitConverter.GetBytes(GoToIndex);
			lib.objutils.GetPropertyHeaders(ref byteArray,"","GoToIndex",ref arr,0,ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The base class members are written after this class's own two properties.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);	
		}

		#endregion
		/// <summary>
		/// Show conditional properties for loop control
		/// </summary>
		/// <param name="e"></param>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			base.ManageBrowsableProps (e);
		}

		/// <summary>
		/// Get the object type.
		/// </summary>
		/// <param name="objType"></param>
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NOID_LOOP_CONTROL;
		}

		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECLoopControl(parentJob);
		}
		
		public override LECBase CloneAsDefault()
		{
			LECBase ret = new LECLoopControl(ParentJob);
			ret.CopyAsDefault(this);
			return ret;
		}

		public override void CopyAsDefault(LECBase obj)
		{
			// A source that is not an LECLoopControl is ignored, and the base defaults are not
			// copied either.
			LECLoopControl theDef = obj as LECLoopControl;
			if (theDef == null)
				return;
			this.NumLoopCycles = theDef.NumLoopCycles;
			this.GoToIndex = theDef.GoToIndex;

			base.CopyAsDefault (obj);
		}
	

	}

}
