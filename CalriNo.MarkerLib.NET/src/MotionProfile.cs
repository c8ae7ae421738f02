/*
 * Two property-grid value types for marking jobs. ObjSize holds a width and height whose public
 * setters refuse values at or below zero. MotorProfile holds one axis's motion settings: the move
 * offsets and speeds, a second set of "reset" speeds and positions, the move order, a delay, a
 * cycle count and a part radius, plus the name of the motion device it drives. MotorProfile also
 * reads and writes its settings as named binary records. NumProperties, PropertiesToBytes and
 * PropertyFromBytes must list the same 21 settings under the same record names, or saved data will
 * be miscounted or silently dropped on load.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Reflection;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Text;
    using CalriNo.LocalizedStrings;
    using CalriNo.LECDefinitions;

    //<snippet02>
    [TypeConverter(typeof(ObjSizeConverter))]
    public sealed class ObjSize : GlobalizedObject
    {

        /// <summary>
        /// Both values start at 0 when the parameterless constructor is used. Only the constructors
        /// and Copy can store 0 or a negative value, because they assign the fields directly and
        /// skip the property checks.
        /// </summary>
        double width, height;

        internal ObjSize() { }
        internal ObjSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies the two fields directly. A null source throws NullReferenceException when its
        /// fields are read.
        /// </summary>
        public ObjSize(ObjSize source)
        {
            width = source.width;
            height = source.height;
        }

        /// <summary>
        /// Two sizes are equal only when both doubles match exactly. A null argument, or an object
        /// that is not an ObjSize, gives false rather than an exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ObjSize objSize = obj as ObjSize;

            if (objSize == null)
                return false;

            if (objSize.Height != Height)
                return false;

            if (objSize.Width != Width)
                return false;

            return true;
        }

        /// <summary>
        /// Equal sizes always give equal hashes, because the hash comes only from the same two
        /// values. The product is truncated toward zero: Width 2.5 and Height 4 give 10, Width 1.9
        /// and Height 1 give 1, and any size with a zero side gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(Height * Width);
        }

        [
        Browsable(true),
        MergableProperty(true),
        GlobalizedCategory("3154"),
        DisplayName("1650"),
        Description("1650"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        ReadOnly(false)
        ]
        public double Width
        {
            get { return width; }
            set
            {
                // A zero or negative value is ignored without error, and the previous width stays.
                // For example, setting -3 on a width of 12 leaves 12.
                if (value <= 0.0f)
                    return;

                width = value;
            }
        }

        [
        Browsable(true),
        MergableProperty(true),
        GlobalizedCategory("3154"),
        DisplayName("1651"),
        Description("1651"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        ReadOnly(false)
        ]
        public double Height
        {
            get { return height; }
            set
            {
                // Same rule as Width: a non-positive height is dropped and the old value is kept.
                if (value <= 0.0f)
                    return;

                height = value;
            }
        }

        /// <summary>
        /// This fills an existing instance the same way the copy constructor does. Because it
        /// bypasses the setters, it also carries over a zero size from a default-constructed
        /// source.
        /// </summary>
        internal void Copy(ObjSize source)
        {
            width = source.width;
            height = source.height;
        }
    }
    //</snippet02>

    //<snippet01>
    [TypeConverter(typeof(MotorProfileConverter))]
    public sealed class MotorProfile : GlobalizedObject
    {

        /// <summary>
        /// These initializers give the values a new profile starts with. Copy and PropertyFromBytes
        /// overwrite them field by field.
        /// </summary>
        double moveX, moveY, iVelocity = 400.0, sVelocity = 5016.0, accelRamp = 5.0, decelRamp = 5.0;
        bool invertDirection;
        MotorType axisType = MotorType.MOTYPE_HWMOTNOTPHYS;
        MoveMethod movingMethod = MoveMethod.MM_Sequential;
        MotionSequence moveSequence = MotionSequence.XFirst;
        int moveDelay = 10; // ms
        string motionDeviceName = string.Empty;

        /// <summary>
        /// This field has no initializer, so it starts at the zero value of MoveMethod until it is
        /// set or loaded.
        /// </summary>
        MoveMethod motionResetMethod;
        double resetX, resetY, resetIVelocity = 400.0, resetSVelocity = 5016.0, resetAccelRamp = 5.0, resetDecelRamp = 5.0;


        double partRadius = 1.0;
        int cycleReset = 1;
        /// <summary>
        /// This is captured once in the constructor from TypeDescriptor.GetProperties(this).
        /// </summary>
        PropertyDescriptorCollection instanceProperties;
        object owner;
        /// <summary>
        /// Initializes a new instance of the <see cref="CalriNo.MarkerLib.NET.MotorProfile"/> class.
        /// </summary>
        internal MotorProfile(object owner)
        {
            this.owner = owner;
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        #region Properties

        [
        Browsable(true),
        DefaultValue(MotorType.MOTYPE_X),
        ReadOnly(false),
        GlobalizedCategory("CAT1,2662"),
        DisplayName("4074"),
        Description("4074")
        ]
        public MotorType AxisType
        {
            get { return axisType; }
            set { axisType = value; }
        }

        /// <summary>
        /// This is the cached device resolved from motionDeviceName by the MotionDevice getter.
        /// Null means "not resolved yet".
        /// </summary>
        BaseMotionDevice motionDevice = null;

        [
        Browsable(true),
        DefaultValue(""),
        ReadOnly(false),
        GlobalizedCategory("CAT1,2662"),
        DisplayName("4437"),
        Description("4437")
        ]
        public string MotionDeviceName
        {
            get { return motionDeviceName; }
            set
            {
                // The cache is cleared only when the name really changes. Assigning the same name
                // again keeps the resolved device, while a new name forces a fresh lookup on the
                // next read of MotionDevice.
                if (motionDeviceName != value)
                    motionDevice = null;
                motionDeviceName = value;
            }
        }

        [
        Browsable(false),
        ReadOnly(false)
        ]
        internal BaseMotionDevice MotionDevice
        {
            get
            {
                // The device is looked up by name only while the cache is null. Once found, it is
                // kept until MotionDeviceName changes or the cache is replaced through the setter.
                // If the lookup returns null, the next read tries again.
                if (motionDevice == null)
                    motionDevice = LECLibrary.Instance.DefaultMotion.GetMotionDeviceByName(motionDeviceName);

                return motionDevice;
            }
            set
            {
                // This replaces the cached device without touching motionDeviceName, so the two
                // can differ until the name is next changed. Assigning null makes the next read
                // look the device up by name again.
                motionDevice = value;
            }
        }

       
        #region Blending and Marking
        [
        Description("1590"),
        Browsable(true),
        DefaultValue(false),
        ReadOnly(false),
        GlobalizedCategory("CAT3,223"),
        DisplayName("1590")
        ]
        public double PartRadius
        {
            get { return partRadius; }
            set { partRadius = value; }
        }
        #endregion
        #region Quick Properties
        [
        Browsable(true),
        DefaultValue(MoveMethod.MM_Sequential),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("3078"),
        Description("3078")
        ]
        public MoveMethod MovingMethod
        {
            get { return movingMethod; }
            set { movingMethod = value; }
        }

        /// <summary>
        /// MoveX and MoveY are stored as given, with no range check, unlike ObjSize. They are
        /// written as 8-byte doubles under the record names "MoveX" and "MoveY".
        /// </summary>
        [
        Browsable(true),
        DefaultValue(0),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("2768"),
        Description("2768")
        ]
        public double MoveX
        {
            get { return moveX; }
            set { moveX = value; }
        }

        [
        Browsable(true),
        DefaultValue(0),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("3085"),
        Description("3085")
        ]
        public double MoveY
        {
            get { return moveY; }
            set { moveY = value; }
        }

        [
        Browsable(true),
        DefaultValue(MotionSequence.XFirst),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("3080"),
        Description("3080")
        ]
        public MotionSequence MoveSequence
        {
            get { return moveSequence; }
            set { moveSequence = value; }
        }

        [
        Browsable(true),
        DefaultValue(false),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("2791"),
        Description("2791")
        ]
        public bool InvertDirection
        {
            get { return invertDirection; }
            set { invertDirection = value; }
        }

        [
        Browsable(true),
        DefaultValue(10),
        ReadOnly(false),
        GlobalizedCategory("CAT2,278"),
        DisplayName("3084"),
        Description("3084")
        ]
        public int MoveDelay
        {
            get { return moveDelay; }
            set { moveDelay = value; }
        }
        #endregion
        #region Advanced Settings
        #region general
        /// <summary>
        /// The velocity and ramp values in this group have no range checks. The Reset* properties
        /// further down repeat them with the same initial values, 400, 5016, 5 and 5, but they are
        /// stored and serialized separately.
        /// </summary>
        [
        Browsable(true),
        DefaultValue(400),
        ReadOnly(false),
        GlobalizedCategory("CAT3,223"),
        DisplayName("3081"),
        Description("3081")
        ]
        public double IVelocity
        {
            get { return iVelocity; }
            set { iVelocity = value; }
        }

        [
        Browsable(true),
        DefaultValue(5016),
        ReadOnly(false),
        GlobalizedCategory("CAT3,223"),
        DisplayName("3086"),
        Description("3086")
        ]
        public double SVelocity
        {
            get { return sVelocity; }
            set { sVelocity = value; }
        }

        [
        Browsable(true),
        DefaultValue(5),
        ReadOnly(false),
        GlobalizedCategory("CAT3,223"),
        DisplayName("3063"),
        Description("3063")
        ]
        public double AccelRamp
        {
            get { return accelRamp; }
            set { accelRamp = value; }
        }

        [
        Browsable(true),
        DefaultValue(5),
        ReadOnly(false),
        GlobalizedCategory("CAT3,223"),
        DisplayName("3064"),
        Description("3064")
        ]
        public double DecelRamp
        {
            get { return decelRamp; }
            set { decelRamp = value; }
        }
        #endregion // general        
        #region retrace and jump
        /// <summary>
        /// Without a stored or loaded value, this reads back as the zero value of MoveMethod,
        /// because the field has no initializer.
        /// </summary>
        [
        Browsable(true),
        DefaultValue(MoveMethod.MM_None),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3079"),
        Description("3079")
        ]
        public MoveMethod MotionResetMethod
        {
            get { return motionResetMethod; }
            set { motionResetMethod = value; }
        }

        [
        Browsable(true),
        DefaultValue(0),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("2770"),
        Description("2770")
        ]
        public double ResetX
        {
            get { return resetX; }
            set { resetX = value; }
        }

        [
        Browsable(true),
        ReadOnly(false),
        DefaultValue(0),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3083"),
        Description("3083")
        ]
        public double ResetY
        {
            get { return resetY; }
            set { resetY = value; }
        }

        [
        Browsable(true),
        DefaultValue(400),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3081"),
        Description("3081")
        ]
        public double ResetIVelocity
        {
            get { return resetIVelocity; }
            set { resetIVelocity = value; }
        }

        [
        Browsable(true),
        DefaultValue(5016),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3086"),
        Description("3086")
        ]
        public double ResetSVelocity
        {
            get { return resetSVelocity; }
            set { resetSVelocity = value; }
        }

        [
        Browsable(true),
        DefaultValue(5),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3063"),
        Description("3063")
        ]
        public double ResetAccelRamp
        {
            get { return resetAccelRamp; }
            set { resetAccelRamp = value; }
        }

        [
        Browsable(true),
        DefaultValue(5),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("3064"),
        Description("3064")
        ]
        public double ResetDecelRamp
        {
            get { return resetDecelRamp; }
            set { resetDecelRamp = value; }
        }

        /// <summary>
        /// This is an int with no bounds check, written as 4 bytes under "CycleReset". It starts at
        /// 1.
        /// </summary>
        [
        Browsable(true),
        DefaultValue(1),
        ReadOnly(false),
        GlobalizedCategory("CAT4,4392"),
        DisplayName("4075"),
        Description("4075")
        ]
        public int CycleReset
        {
            get { return cycleReset; }
            set { cycleReset = value; }
        }
        #endregion // retrace and jump

        #endregion
        #endregion // Properties

        #region PropertyHandling

        // the number of properties
        static public int NumProperties()
        {
            // The total must equal the number of records PropertiesToBytes writes, which is 21:
            // one per increment, in the same order. Adding a setting means adding one increment
            // here, one write in PropertiesToBytes and one branch in PropertyFromBytes.
            int pos = 0;

            pos = pos + 1; // motionDeviceName
            pos = pos + 1; // movingMethod
            pos = pos + 1; // axisType
            pos = pos + 1; // moveSequence
            pos = pos + 1; // motionResetMethod
            pos = pos + 1; // moveX
            pos = pos + 1; // moveY
            pos = pos + 1; // iVelocity
            pos = pos + 1; // sVelocity
            pos = pos + 1; // accelRamp
            pos = pos + 1; // decelRamp
            pos = pos + 1; // resetX
            pos = pos + 1; // resetY
            pos = pos + 1; // resetIVelocity
            pos = pos + 1; // resetSVelocity
            pos = pos + 1; // resetAccelRamp
            pos = pos + 1; // resetDecelRamp
            pos = pos + 1; // moveDelay
            pos = pos + 1; // cycleReset
            pos = pos + 1; // invertDirection
            pos = pos + 1; //partRadius
            return pos;
        }

        /// <summary>
        /// Applies one record to the profile by matching its name. Each branch decodes the bytes at
        /// dataOffset with BitConverter in the machine's byte order: 4 bytes for enums and ints, 8
        /// for doubles, 1 for the bool. Only the string branch uses propRecord.size. Names that
        /// match no branch fall through to LEC_R_OK with the profile unchanged, so unknown records
        /// are skipped rather than rejected. A dataOffset too close to the end of byteArray makes
        /// BitConverter throw instead of returning an error code.
        /// </summary>
        static internal LECResponse PropertyFromBytes(ref MotorProfile profile, ref byte[] byteArray, ref CalriNo.LECCommonLib.LECPropertyHeader propRecord)
        {
            // The record name "AssignedAxis" maps to MotionDeviceName, not to AxisType.
            if (propRecord.propertyName.Equals("AssignedAxis"))
            {
                // UnicodeEncoding defaults to UTF-16 little-endian, so size is a byte count. For
                // example, a 10-byte record decodes to 5 characters.
                UnicodeEncoding encoding = new UnicodeEncoding();
                // Going through the property setter clears the cached device whenever the loaded
                // name differs from the current one.
                profile.MotionDeviceName = encoding.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MovingMethod"))
            {
                // The integer is cast to the enum without validation, so any stored int is
                // accepted even if it matches no named MoveMethod member.
                profile.MovingMethod = (MoveMethod)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("AxisType"))
            {
                profile.AxisType = (MotorType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MoveSequence"))
            {
                profile.MoveSequence = (MotionSequence)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MotionResetMethod"))
            {
                profile.MotionResetMethod = (MoveMethod)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MoveX"))
            {
                profile.MoveX = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MoveY"))
            {
                profile.MoveY = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("IVelocity"))
            {
                profile.IVelocity = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("SVelocity"))
            {
                profile.SVelocity = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("AccelRamp"))
            {
                profile.AccelRamp = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("DecelRamp"))
            {
                profile.DecelRamp = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("MoveDelay"))
            {
                profile.MoveDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetX"))
            {
                profile.ResetX = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetY"))
            {
                profile.ResetY = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetIVelocity"))
            {
                profile.ResetIVelocity = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetSVelocity"))
            {
                profile.ResetSVelocity = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetAccelRamp"))
            {
                profile.ResetAccelRamp = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("ResetDecelRamp"))
            {
                profile.ResetDecelRamp = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("CycleReset"))
            {
                profile.CycleReset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("InvertDirection"))
            {
                // BitConverter.ToBoolean reads a single byte, and any nonzero value gives true.
                profile.InvertDirection = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            }
            else if (propRecord.propertyName.Equals("PartRadius"))
            { 
                profile.PartRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_R_OK;
            } 
            
            // Reaching this line means the name matched none of the 21 records. It still reports
            // success.
            return LECResponse.LEC_R_OK;
        }

        /// <summary>
        /// Writes each setting as a named record through objutils.GetPropertyHeaders, in the same
        /// fixed order NumProperties counts. The record names must match the strings
        /// PropertyFromBytes compares against. The three counters are passed by reference into
        /// every call in turn, and the method returns propertiesStart as it stands after the last
        /// one.
        /// </summary>
        static internal int PropertiesToBytes(ref MotorProfile profile, ref byte[] byteArray, string structName,
            ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] data = null;

            // GetBytes gives two bytes per UTF-16 code unit with no terminator, so a reader needs
            // the record size to know where the name ends. A null MotionDeviceName makes GetBytes
            // throw ArgumentNullException.
            data = new UnicodeEncoding().GetBytes(profile.MotionDeviceName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "AssignedAxis", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Enums are written as their 4-byte int values, which is the form PropertyFromBytes
            // casts back.
            data = BitConverter.GetBytes((int)profile.MovingMethod);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MovingMethod", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes((int)profile.AxisType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "AxisType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes((int)profile.MoveSequence);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MoveSequence", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes((int)profile.MotionResetMethod);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MotionResetMethod", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.MoveX);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MoveX", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.MoveY);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MoveY", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.IVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "IVelocity", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.SVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SVelocity", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.AccelRamp);
            objutils.GetPropertyHeaders(ref byteArray, structName, "AccelRamp", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.DecelRamp);
            objutils.GetPropertyHeaders(ref byteArray, structName, "DecelRamp", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetX);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetX", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetY);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetY", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetIVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetIVelocity", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetSVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetSVelocity", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetAccelRamp);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetAccelRamp", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.ResetDecelRamp);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ResetDecelRamp", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.MoveDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MoveDelay", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.CycleReset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CycleReset", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // BitConverter.GetBytes(bool) yields one byte, matching the single-byte read in
            // PropertyFromBytes.
            data = BitConverter.GetBytes(profile.InvertDirection);
            objutils.GetPropertyHeaders(ref byteArray, structName, "InvertDirection", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            data = BitConverter.GetBytes(profile.PartRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PartRadius", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return propertiesStart;
        }

        /// <summary>
        /// The event argument is not read. TypeDescriptor.Refresh drops the cached descriptors for
        /// this instance, so a property grid will query its properties and attributes again.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            TypeDescriptor.Refresh(this);
        }

        internal void Copy(MotorProfile mp)
        {
            // The name goes through the property so the cached device is cleared when the name
            // differs. The cache itself is never copied, and the next MotionDevice read resolves
            // it for this profile. Every other setting is assigned field to field.
            MotionDeviceName = mp.MotionDeviceName;
            movingMethod = mp.movingMethod;
            axisType = mp.axisType;
            moveSequence = mp.moveSequence;

            motionResetMethod = mp.motionResetMethod;
            moveX = mp.moveX;
            moveY = mp.moveY;
            iVelocity = mp.iVelocity;
            sVelocity = mp.sVelocity;
            accelRamp = mp.accelRamp;
            decelRamp = mp.decelRamp;
            moveDelay = mp.moveDelay;

            resetX = mp.resetX;
            resetY = mp.resetY;
            resetIVelocity = mp.resetIVelocity;
            resetSVelocity = mp.resetSVelocity;
            resetAccelRamp = mp.resetAccelRamp;
            resetDecelRamp = mp.resetDecelRamp;

            cycleReset = mp.cycleReset;
            invertDirection = mp.invertDirection;
            // At this point all 21 serialized settings have been copied. The owner and the
            // captured property collection stay as this instance's own.
            partRadius = mp.partRadius;
        }

        #endregion
    }
    //</snippet01>
}
