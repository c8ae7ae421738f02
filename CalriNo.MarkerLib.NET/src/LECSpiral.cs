namespace CalriNo.MarkerLib.NET
{
    using CalriNo.LocalizedStrings;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using CalriNo.LECCommonLib;
    using CalriNo.LECDefinitions;

    /// <summary>
    /// Spiral
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECSpiral : LECMark
    {
        private double numRotations = 4;
        private int segmentsPerRev = 10;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Job that this mark belongs to</param>
        public LECSpiral(LECJob owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Acquire the mark type.  Used to display the descriptive name for the object
        /// in the LED.
        /// </summary>
        /// <returns>the type of the spiral</returns>
        public override string GetTypeName()
        {
            return LocStr.GetLocStr(3442);
        }

        #region ===========================properties===========================

        /// <summary>
        /// Indicates the imagekey name that will be used to looked up this object's
        /// type image in the images list.
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get { return "spiralimage"; }
        }

        /// <summary>
        /// Object's name property
        /// </summary>
        [GlobalizedCategory("CAT1,3442")]
        public override string ObjectName
        {
            get
            {
                return this.objName;
            }
            set
            {
                this.objName = value;
            }
        }

        /// <summary>
        /// Number of rotations
        /// </summary>
        [Description("3030"),
        DisplayName("3030"),
        Browsable(true),
        ReadOnly(false),
        GlobalizedCategory("CAT1,3442")]
        public double NumRotations
        {
            get
            {
                return this.numRotations;
            }
            set
            {
                // Zero and negative counts are ignored without error, so the spiral keeps its last
                // positive rotation count.
                if (value <= 0.0)
                {
                    return;
                }
                this.numRotations = value;

                // Marks the object for regeneration, because the path depends on this value.
                InvalidFlags |= ObjInvalidFlags.InvalidObject;
            }
        }

        /// <summary>
        /// Segments per revolution
        /// </summary>
        [DisplayName("3652"), GlobalizedCategory("CAT1,3442"), ReadOnly(false),
        Browsable(true),
        Description("3652")]
        public int SegmentsPerRev
        {
            get
            {
                return this.segmentsPerRev;
            }
            set
            {
                // Values outside 3 to 1000 are ignored. A value read from a record is never
                // clamped, so an out-of-range stored count leaves the current value.
                if (value < 3 || value > 1000)
                {
                    return;
                }

                this.segmentsPerRev = value;

                InvalidFlags |= ObjInvalidFlags.InvalidObject;
            }
        }

        /// <summary>
        /// Object's notes property
        /// </summary>
        [GlobalizedCategory("CAT1,3442")]
        public override string Notes
        {
            get
            {
                return this.objNotes;
            }
            set
            {
                this.objNotes = value;
            }
        }
        #endregion

        // Mutiple binary properties
        /// <summary>
        /// Counts the number of properties
        /// </summary>
        /// <param name="ACount">Actual count</param>
        /// <returns>Number of properties belonging to spiral mark</returns>
        protected override int NumProperties(int ACount)
        {
            // One increment for each record this class writes in PropertiesToBytes. The two must
            // change together, or the count passed to the base will not match the records written.
            ACount++;
            ACount++;

            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Spiral Properties from raw bytes
        /// </summary>
        /// <param name="byteArray">Property buffer</param>
        /// <param name="propRecord">Property record</param>
        /// <returns>Link replace response</returns>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // The record names must match the strings written in PropertiesToBytes exactly. Names
            // that do not match fall through to the base class.
            if (propRecord.propertyName.Equals("NumRotations"))
            {
                // Assigning through the property applies the positive-value check to stored data
                // too, so a zero or negative value from the buffer is dropped.
                this.NumRotations = BitConverter.ToDouble(byteArray, propRecord.dataOffset);

                return LECResponse.LinkNoError;
            }
            else if (propRecord.propertyName.Equals("SegmentsPerRev"))
            {
                this.SegmentsPerRev = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

                return LECResponse.LinkNoError;
            }

            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        // Mutiple binary properties
        /// <summary>
        /// Translates spiral properties to raw bytes
        /// </summary>
        /// <param name="byteArray">Byte array</param>
        /// <param name="jumpTableStart">Where the jump table starts</param>
        /// <param name="propertiesStart">Where the properties start</param>
        /// <param name="numProperties">Number of properties</param>
        /// <returns>Link response</returns>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
            ref int propertiesStart, ref int numProperties)
        {
            byte[] propBytes = null;

            propBytes = BitConverter.GetBytes(this.NumRotations);
            objutils.GetPropertyHeaders(ref byteArray, String.Empty, "NumRotations", ref propBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // Four bytes from an int, matched by BitConverter.ToInt32 on load.
            propBytes = BitConverter.GetBytes(this.SegmentsPerRev);
            objutils.GetPropertyHeaders(ref byteArray, String.Empty, "SegmentsPerRev", ref propBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // This class's records go first, then the base class continues from the same jump
            // table and property offsets.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// Determines which properties should be displayed in the LED, editable or readonly or nonvisible
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            base.ManageBrowsableProps(e);
        }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.No_LCMTSpiral;
        }

        /// <summary>
        /// Shallow clone of a spiral
        /// </summary>
        /// <param name="parentJob">Job where the clone lives</param>
        /// <returns>New spiral</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Only a fresh spiral with default rotations and segments; no settings are copied.
            return new LECSpiral(parentJob);
        }

        /// <summary>
        /// Clones a spiral as default
        /// </summary>
        /// <returns>New spiral</returns>
        public override LECBase CloneAsDefault()
        {
            LECBase newMark = new LECSpiral(base.ParentJob);
            // This runs through the property setters, so the source values go through the same
            // range checks.
            newMark.CopyAsDefault(this);

            return newMark;
        }

        /// <summary>
        /// Copy as default of a spiral
        /// </summary>
        /// <param name="obj">Object to copy as default</param>
        public override void CopyAsDefault(LECBase obj)
        {
            LECSpiral lECSpiral = obj as LECSpiral;
            // A source of any other mark type is ignored completely, including the base-class
            // copy.
            if (lECSpiral == null)
            {
                return;
            }

            this.NumRotations = lECSpiral.NumRotations;
            this.SegmentsPerRev = lECSpiral.SegmentsPerRev;
            base.CopyAsDefault(obj);
        }
    }
}
