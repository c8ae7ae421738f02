/*
 * Defines a job object that stores a target index and a cycle count, checks both in their setters,
 * and moves them through the byte-array property format shared with LECBase. PropertiesToBytes
 * writes NumLoopCycles and then GoToIndex as 4-byte integers before passing control to the base,
 * and NumProperties adds two to the count to match. PropertyFromBytes reads either name back
 * through the same checking setters and hands any other name to the base. CloneAsDefault builds a
 * new instance for the parent job and fills it through CopyAsDefault, which ignores objects of any
 * other type.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Job object that repeats the job from a given index for a number of cycles.
	/// </summary>
	[System.ComponentModel.DefaultPropertyAttribute("ObjectName")]
    public sealed class LECLoopControl : LECBase
    {
        #region declarations and constructors
        /// <summary>
        /// Both fields start at 1 until a setter or a loaded property replaces them.
        /// </summary>
        private int goToIndex = 1;
        private int numLoopCycles = 1;

        /// <summary>
        /// creates a loop control owned by the given job
        /// </summary>
        public LECLoopControl(LECJob owner)
            : base(owner)
        {
        }
        #endregion end constructor
        #region implementation of LECBase
		override public string GetTypeName()
		{
			// The display name is looked up in the localized string table by resource ID rather
			// than written as a literal.
			return CalriNo.LocalizedStrings.LocStr.GetLocStr((int)CalriNo.LocalizedStrings.ResID.ID_3233);
		}

		/// <summary>
		/// ImageKey
		/// </summary>
        [System.ComponentModel.Browsable(false)]
		override public string ImageKey
		{
			get
			{
				return "loopcontrolimage";
			}
		}

        [GlobalizedCategoryAttribute("CAT1,3233")]
		public override string ObjectName
		{
			get{return this.objName;}
			set{this.objName=value;}
		}

        [System.ComponentModel.DisplayName("3947")]
        [System.ComponentModel.Description("3947")]
        [GlobalizedCategoryAttribute("CAT1,3233")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        public int GoToIndex
        {
            get
            {
                return this.goToIndex;
            }
            set
            {
                // Negative values are dropped without error and the previous index is kept; zero
                // and any positive value are accepted, with no upper bound checked here.
                if (value < 0)
                    return;
                this.goToIndex = value;
            }
        }

        [System.ComponentModel.DisplayName("3946")]
        [System.ComponentModel.Description("3946")]
        [GlobalizedCategoryAttribute("CAT1,3233")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        public int NumLoopCycles
        {
            get
            {
                return this.numLoopCycles;
            }
            set
            {
                // Counts outside 1 to 100000 are ignored without error, so setting 0 or 100001
                // leaves the old count in place; this check also applies to values read back from
                // bytes.
                if (value < 1 || value > 100000)
                    return;
                this.numLoopCycles = value;
            }
        }
		/// <summary>
		/// the notes field
		/// </summary>
        [GlobalizedCategoryAttribute("CAT1,3233")]
		public override string Notes
		{
			get{return objNotes;}
			set{objNotes = value;}
		}

		override protected int NumProperties(int ACount)
		{
            // Each increment accounts for one property written in PropertiesToBytes, NumLoopCycles
            // and GoToIndex, so this count must change whenever a serialized property is added or
            // removed.
            ACount++;
            ACount++;
            return base.NumProperties(ACount);
		}

        #region XML/byte array support
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Names are compared exactly and case-sensitively; any other name goes to the base
            // class so inherited properties still load.
            if (propRecord.propertyName.Equals("NumLoopCycles"))
            {
                // Reads four bytes at dataOffset and assigns them through the setter, so an
                // out-of-range count keeps the current value while LEC_OK is still returned.
                this.NumLoopCycles = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("GoToIndex"))
            {
                this.GoToIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else
            {
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
            }
            return LECResponse.LEC_OK;
        }

        /// <summary>
		/// write out this objects properties
		/// </summary>
		/// <param name="byteArray"></param>
		/// <param name="jumpTableStart"></param>
		/// <param name="propertiesStart"></param>
		/// <param name="numProperties"></param>
		/// <returns></returns>
        override protected int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] bytes = null;

            // BitConverter encodes in the machine's byte order, matching the ToInt32 calls in
            // PropertyFromBytes.
            bytes = BitConverter.GetBytes(this.NumLoopCycles);
            objutils.GetPropertyHeaders(ref byteArray, "", "NumLoopCycles", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes(this.GoToIndex);
            objutils.GetPropertyHeaders(ref byteArray, "", "GoToIndex", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The base call writes the inherited properties, continuing from the positions these
            // two calls left in jumpTableStart, propertiesStart and numProperties.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }
        #endregion XML/byte array support
        /// <summary>
        /// I don't need to filter on the property events I get here
        /// </summary>
        /// <param name="e"></param>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            base.ManageBrowsableProps(e);
        }
        #endregion implementation of LECBase
        #region object maintenance
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.OBI_LOOP;
		}
		
		/// <summary>
		/// Shallow clone program segment simply creates a new program segment with a new ID
		/// </summary>
		/// <param name="parentJob"></param>
		/// <returns></returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
            // Only a default instance for the given job is created; NumLoopCycles and GoToIndex
            // are not copied, unlike CloneAsDefault.
            return new LECLoopControl(parentJob);
		}

		/// <summary>
		/// same thing for CloneAsDefault
		/// </summary>
		/// <returns></returns>
		public override LECBase CloneAsDefault()
		{
            // The clone belongs to this object's ParentJob rather than to a job passed in by the
            // caller.
            LECBase tempBase = new LECLoopControl(ParentJob);
			tempBase.CopyAsDefault(this);
			return tempBase;
		}

		public override void CopyAsDefault(LECBase obj)
		{
			LECLoopControl temp = obj as LECLoopControl;
			// An object of another type leaves this instance unchanged, including its base fields,
			// because the base copy is never reached.
			if (temp == null)
				return;
 
            // The source's fields are assigned through the setters, so values already in range are
            // copied unchanged.
            this.NumLoopCycles = temp.numLoopCycles;
            this.GoToIndex = temp.goToIndex;
            base.CopyAsDefault(obj);

		}
		#endregion object maintenance
	}
}
