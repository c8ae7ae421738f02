/*
 * Holds the shape, placement and projection settings of a part to be marked, shows them in a
 * property grid, saves them as named byte records and builds the part's geometry. Most setters of
 * geometry, projection and placement values raise SurfaceContourInvalid, so a change can be
 * detected before the contour is used again. The outline edges such as Top and Left do not hold a
 * position of their own; each one shifts XLocation, YLocation or ZLocation by the amount it
 * changed. PropertiesToBytes writes records that PropertyFromBytes reads back by name, and
 * NumProperties must give the same count. ManageBrowsableProps reshapes the grid after a lock or
 * source change, and GetCStl turns STLSource into a BaseSTL that fills a CStl.
 */
using CalriNo.MarkerLib.NET;
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Text;
using System.Xml.Serialization;
using CalriNo.LocalizedStrings;



namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Describes the physical model of the part to be marked.
    /// </summary>
    
    public sealed class ProjectionModel : CalriNo.LocalizedStrings.GlobalizedObject
    {
        //BEGIN PRIVATE MEMBERS

        private PropertyDescriptorCollection instanceProperties;

        /// <summary>
        /// Only the four derived distances (YMirrorToTop, HousingToTop, YMirrorToZOrigin and
        /// HousingToZOrigin) read these two values. Neither is written by PropertiesToBytes, so a
        /// saved job record does not carry them.
        /// </summary>
        internal double yMirrorToFocusDistance;
        internal double yMirrorToHousingDistance;
        
        /// <summary>
        /// Holds the geometry from the last GetCStl call that reached a build; the Projection,
        /// FileFromMemory1 and FileFromMemory2 cases each replace it. It is marked NonSerialized
        /// and is not among the records written by PropertiesToBytes.
        /// </summary>
        [NonSerialized()]
        private BaseSTL baseSTL;

        /// <summary>
        /// Feeds only the visibility rules in ManageBrowsableProps and the saved ModelLocked
        /// record. Changing it marks nothing invalid and does not refresh the grid.
        /// </summary>
        private bool modelLocked;

        //END PRIVATE MEMBERS

        // PROPERTIES VISIBLE ON THE GRID CONTROL IN SPECIFIC ORDER 

        internal LECDefinitions.LPCProjectionModes lpcProjectionMode;
        /// <summary>
        /// Marking frame and projection tuning values, all 0 until set. Only the marking zero
        /// point, MarkingRotation, MarkingPlaneHeight and ZCorrectionPlane are saved as records.
        /// The cylinder axis vector and ChordError are held in memory only.
        /// </summary>
        private double marking0PointX, marking0PointY, marking0PointZ, markingRotation,
                cylinderAxisVectorX, cylinderAxisVectorY, cylinderAxisVectorZ, chordError,
                     markingPlaneHeight, zCorrectionPlane;
        /// <summary>
        /// Outline edges. Each edge setter moves one location axis by the edge's change and then
        /// stores the edge. None of the six is saved as a record, but the locations they move are
        /// saved.
        /// </summary>
        internal double top, bottom, front, back, left, right;
        /// <summary>
        /// Pose of the part. The three locations are saved under the short names X, Y and Z.
        /// Assigning ModelBytes resets all six to 0.
        /// </summary>
        private double xLocation, yLocation, zLocation, roll, pitch, yaw;

        /// <summary>
        /// Selects what GetCStl builds and what ToString returns. Until it is set, it holds the
        /// enum's zero value.
        /// </summary>
        private LECDefinitions.STLType stlSource;

        /// <summary>
        /// Starts as the same localized text that ToString returns for Analytical models. It is
        /// saved and restored under the record name Name.
        /// </summary>
        private string name = LocStr.GetLocStr(3558);
        /// <summary>
        /// Empty until a path is set. With an empty path, ToString gives an empty string for file
        /// sources, and GetCStl's File.Exists check fails, so it returns FILE_DOESNT_EXIST.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// The default of 20 lies inside the 0 to 80 range that the AllowedAngleDeviation setter
        /// accepts.
        /// </summary>
        private double allowedAngleDeviation = 20.0;
        /// <summary>
        /// Not saved as a record, and hidden from the grid. Only the GridDimension property reads
        /// or writes it.
        /// </summary>
        private LECDefinitions.ProjectionGridDimension gridDimension = LECDefinitions.ProjectionGridDimension.X1_mmY1_mm;
        
        //PROPERTIES VISIBLE ON STLTOOL
     
        //FILE
        private double planeLength = 300000.0;
        /// <summary>
        /// The plane defaults of 300000 sit well inside the 2000000 limit of the plane setters, so
        /// a new model never starts with a value those setters would refuse.
        /// </summary>
        private double planeWidth = 300000.0;
        /// <summary>
        /// PlaneHeight is always hidden by ManageBrowsableProps and is neither saved nor loaded, so
        /// it stays at 1000 unless code calls its setter.
        /// </summary>
        private double planeHeight = 1000.0;
        
        //SPHERE
        private double sphereRadius = 25000.0;

        //CYLINDER
        private double cylinderStartRadius = 25000.0;
        /// <summary>
        /// The start and end radii are set and range-checked separately, and nothing ties one to
        /// the other. Both defaults of 25000 are within the 200000 radius limit.
        /// </summary>
        private double cylinderEndRadius = 25000.0;
        /// <summary>
        /// 100000 is within the 200000 limit that CylinderLength shares with the radii.
        /// </summary>
        private double cylinderLength = 100000.0;
        /// <summary>
        /// The default is a full 360 degrees, the top of the 1 to 360 range the setter accepts.
        /// </summary>
        private int cylinderArc = 360;


        //INTERNAL PROPERTIES

        private byte[] modelBytes;
        /// <summary>
        /// Both byte arrays are saved only when they are not null. On load, PropertyFromBytes
        /// copies each into a new array of the record size. Unlike ModelBytes, setting the view
        /// matrix changes no other state.
        /// </summary>
        private byte[] viewMatrixBytes;
   
        // SATE OBJECTS
        private string renderState = string.Empty;
        

        //FLAGS
        private bool surfaceContourInvalid = false;



        // Base class part object

        private LECJob parentJob;


        /// <summary>
        /// Caches this instance's property descriptors once. ManageBrowsableProps later edits this
        /// same collection to change display names and visibility.
        /// </summary>
        internal ProjectionModel()
        {
            
            // Taken once here, so until ManageBrowsableProps first rewrites it, the collection
            // reflects only the attributes declared on the properties.
            this.instanceProperties = TypeDescriptor.GetProperties(this);
        }

        /// <summary>
        /// Analytical and Projection models show a fixed localized name. Any other source shows the
        /// file name without folder or extension, so an empty FileName gives an empty string.
        /// </summary>
        public override string ToString()
        {
            // Reads STLSource and, for file sources, the file name. The Name field plays no part,
            // so renaming a model does not change its string.
            switch (this.STLSource)
            {
                // Analytical models return the same localized text that the name field starts
                // with.
                case LECDefinitions.STLType.Analytical:
                    return LocStr.GetLocStr(3558);
                // Projection models return their own fixed localized label, whatever the file name
                // holds.
                case LECDefinitions.STLType.Projection:
                    return LocStr.GetLocStr(4228);
                default:
                    // Covers FileFromMemory1, FileFromMemory2 and any other value. For example,
                    // parts/bracket.stl gives "bracket".
                    return Path.GetFileNameWithoutExtension(this.fileName);
             
            }
        }

        #region PROPERTIES


        #region GENERAL

        /// <summary>
        /// Hidden from the grid, but it is still written and read as the Name record, as UTF-16
        /// text.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Shown read-only. ManageBrowsableProps makes it visible only while STLSource is
        /// FileFromMemory1, so a reloaded FileFromMemory2 model hides it.
        /// </summary>
        [ReadOnly(true)]
        [GlobalizedCategory("CAT1,3547")]
        [Browsable(true)]
        [DisplayName("2292")]
        [Description("2292")]
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// Editable in the grid. After a change, ManageBrowsableProps must be run to hide or show
        /// the fields that depend on the lock.
        /// </summary>
        [ReadOnly(false)]
        [GlobalizedCategory("CAT1,3547")]
        [Browsable(true)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("3193")]
        [Description("3193")]
        public bool ModelLocked
        {
            get { return this.modelLocked; }
            set { this.modelLocked = value; }
        }

        #endregion

        #region FILTER
 
        /// <summary>
        /// Maps the stored LPCProjectionModes value to the VectorProjectionMode shown in the grid:
        /// XY to ZProjection, YZ to PolarWrapping and Rotational to CylindricalProjection.
        /// </summary>
        [GlobalizedCategory("CAT2,3995")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(VectorProjectionModeConverter))]
        [DisplayName("3572")]
        [Description("3572")]
        public LECDefinitions.VectorProjectionMode ProjectionMode
        {
            // Any stored mode outside XY, YZ and Rotational is shown as XY.
            get
            {
                // For example, a stored YZ is read back as vpm_PolarWrapping. Writing
                // vpm_PolarWrapping stores YZ again, so the three handled modes round-trip
                // exactly.
                switch (this.lpcProjectionMode)
                {    
                    case LECDefinitions.LPCProjectionModes.XY:
                        return LECDefinitions.VectorProjectionMode.vpm_ZProjection;

                    case LECDefinitions.LPCProjectionModes.YZ:
                        return LECDefinitions.VectorProjectionMode.vpm_PolarWrapping;

                    case LECDefinitions.LPCProjectionModes.Rotational:
                        return LECDefinitions.VectorProjectionMode.vpm_CylindricalProjection;

                    default:
                        return LECDefinitions.VectorProjectionMode.vpm_ZProjection;
                
                }
            }

            // A value outside the three handled modes leaves the stored mode unchanged, but the
            // contour is still marked invalid.
            set
            {
                // The reverse of the getter's mapping. Because the getter folds unknown modes into
                // ZProjection, reading after writing is not always the identity for values loaded
                // raw from a record.
                switch(value)
                {
                    case LECDefinitions.VectorProjectionMode.vpm_ZProjection:
                        this.lpcProjectionMode = LECDefinitions.LPCProjectionModes.XY;
                        break;

                    case LECDefinitions.VectorProjectionMode.vpm_PolarWrapping:
                        this.lpcProjectionMode = LECDefinitions.LPCProjectionModes.YZ;
                        break;

                    case LECDefinitions.VectorProjectionMode.vpm_CylindricalProjection:
                        this.lpcProjectionMode = LECDefinitions.LPCProjectionModes.Rotational;
                        break;
                }

                // Raised after the switch for every written value, including one that matched no
                // case.
                this.SurfaceContourInvalid = true;
            }
        }

        //END FILTER

        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double Marking0PointX
        {
            // Every write marks the contour invalid, even when the new value equals the old one.
            // Whether the grid shows this property is decided in ManageBrowsableProps by the lock
            // and the cylinder flag.
            get { return this.marking0PointX; }
            set 
            { 
                    this.marking0PointX = value;  
                    this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// Same pattern as Marking0PointX. There is no range check, so any double, including NaN,
        /// is stored and flags the contour.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double Marking0PointY
        {
            get { return this.marking0PointY; }
            set 
            { 
                    this.marking0PointY = value;
                    this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// Saved as a record and restored through this setter, so loading a job record also leaves
        /// the contour flagged.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double Marking0PointZ
        {
            get { return this.marking0PointZ; }
            set 
            {   
                    this.marking0PointZ = value;
                    this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// Uses the angle converter rather than the dimension one. The value is stored as given,
        /// with no wrapping into a 0 to 360 range.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        public double MarkingRotation
        {
            
            get { return this.markingRotation; }
            set 
            { 
                    this.markingRotation = value;
                    this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// The three axis components are stored as given. Nothing here normalizes the vector or
        /// checks its length.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double CylinderAxisVectorX
        {
            get { return this.cylinderAxisVectorX; }
            set
            {
                    this.cylinderAxisVectorX = value;
                    this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// Not written by PropertiesToBytes, so a saved job record carries no axis vector. All
        /// three components start at 0.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double CylinderAxisVectorY
        {
             get { return this.cylinderAxisVectorY; }
            set 
            { 
                    this.cylinderAxisVectorY = value;
                    this.SurfaceContourInvalid = true;
            }
        }
        
        /// <summary>
        /// Like the other two components, each write flags the contour, so setting a full vector
        /// raises the flag three times.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double CylinderAxisVectorZ
        {
            get { return this.cylinderAxisVectorZ; }
            set 
            { 
                    this.cylinderAxisVectorZ = value;
                    this.SurfaceContourInvalid = true;
            }
        }


        /// <summary>
        /// Held in memory only and not range-checked. Any write flags the contour.
        /// </summary>
        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ChordError
        {
            get { return this.chordError; }
            set 
            { 
                    this.chordError = value;
                    this.SurfaceContourInvalid = true;
            }
        }

        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [DisplayName("3996")]
        [Description("3996")]
        public double AllowedAngleDeviation
        {
            // Always returns a value from 0 to 80, because the setter refuses anything outside
            // that range and the default is 20.
            get
            {
                return this.allowedAngleDeviation;
            }
            set
            {
                // Values outside 0 to 80 are ignored without an error, so the previous value
                // stays. This also happens when a job record is loaded.
                if ((value < 0) || (value > 80))
                    return;
                // Reached only for values from 0 to 80 inclusive. For example, 80 is stored, but
                // 80.5 is dropped and the contour flag is left as it was.
                this.allowedAngleDeviation = value;
                this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// The Browsable(false) attribute is only the starting state. ManageBrowsableProps makes
        /// this property visible in the cached collection whenever the model is unlocked.
        /// </summary>
        [DisplayName("3837")]
        [Description("3837")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,3995")]
        [Browsable(false)]
        public double MarkingPlaneHeight
        {
            get { return this.markingPlaneHeight; }
            set
            {
                this.markingPlaneHeight = value;
                this.SurfaceContourInvalid = true;
            }
        }

        /// <summary>
        /// Like MarkingPlaneHeight, it is hidden by its attribute but shown while unlocked. It has
        /// no range check and is saved as a record.
        /// </summary>
        [GlobalizedCategory("CAT2,3995")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("4219")]
        [Description("4219")]
        [Browsable(false)]
        public double ZCorrectionPlane
        {
            get { return this.zCorrectionPlane; }
            set
            {
                this.zCorrectionPlane = value;
                this.SurfaceContourInvalid = true;
            }
        }
   
        /// <summary>
        /// Unlike the other filter values, changing the grid dimension does not mark the contour
        /// invalid. ManageBrowsableProps never changes its visibility, so it stays hidden.
        /// </summary>
        [DisplayName("4073")]
        [Description("4073")]
        [GlobalizedCategory("CAT2,3995")]
        [Browsable(false)]
        public CalriNo.LECDefinitions.ProjectionGridDimension GridDimension
        {
            get { return this.gridDimension; }
            set { this.gridDimension = value; }
        }

        /// <summary>
        /// Recomputed on every read, so it follows Top and the mirror-to-focus distance without
        /// being stored or saved.
        /// </summary>
        [GlobalizedCategory("CAT2,3995")]
        [DisplayName("4226")]
        [Description("4226")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        public double YMirrorToTop
        {
            // Derived from the mirror-to-focus distance minus Top. For example, a distance of 500
            // and a Top of 100 give 400.
            get { return this.yMirrorToFocusDistance-this.Top; }
        }

        /// <summary>
        /// Always smaller than YMirrorToTop by exactly the mirror-to-housing distance, because both
        /// read the same Top.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT2,3995")]
        [DisplayName("4359")]
        [Description("4359")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double HousingToTop
        {
            // Same as YMirrorToTop, less the mirror-to-housing distance. For example, 500 - 100 -
            // 50 gives 350.
            get { return this.yMirrorToFocusDistance - this.Top - this.yMirrorToHousingDistance; }
        }


        /// <summary>
        /// Editing Top moves ZLocation by the same amount, so this value and YMirrorToTop fall or
        /// rise together. Editing Bottom moves ZLocation but not Top, so only the Z-origin
        /// distances change.
        /// </summary>
        [DisplayName("4357")]
        [Description("4357")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT2,3995")]
        public double YMirrorToZOrigin
        {
            // Measured to the part's Z location instead of its top. For example, a distance of 500
            // and a ZLocation of 20 give 480.
            get { return this.yMirrorToFocusDistance - this.ZLocation; }
        }

        /// <summary>
        /// Differs from YMirrorToZOrigin by the mirror-to-housing distance, just as HousingToTop
        /// differs from YMirrorToTop.
        /// </summary>
        [DisplayName("4358")]
        [Description("4358")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT2,3995")]
        public double HousingToZOrigin
        {
            // For example, 500 - 20 - 50 gives 430.
            get { return this.yMirrorToFocusDistance - this.ZLocation - this.yMirrorToHousingDistance; }
        }
        // END FILTER

        #endregion

        #region ANALYTICAL

        // BEGIN MODEL

        [Browsable(true)]
        [GlobalizedCategory("CAT3,4228")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("3892")]
        [Description("3892")]
        public double PlaneLength
        {
            get { return this.planeLength; }
            set 
            {
                // Lengths must be greater than 0 and at most 2000000. Any other value is ignored
                // without an error, so the previous value stays, including during load.
                if ((value <= 0.0) || (value > 2000000.0))
                    return;
                // Reached only when the value is above 0 and at most 2000000. So 2000000 itself is
                // accepted, but 0 and negative values are not.
                this.planeLength = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(true)]
        [GlobalizedCategory("CAT3,4228")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("1650")]
        [Description("1650")]
        public double PlaneWidth
        {
            get { return this.planeWidth; }
            set 
            {
                // Same bounds as PlaneLength. A rejected value returns before the contour flag is
                // touched.
                if ((value <= 0.0) || (value > 2000000.0))
                    return;
                this.planeWidth = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(true)]
        [GlobalizedCategory("CAT3,4228")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("1651")]
        [Description("1651")]
        public double PlaneHeight
        {
            get { return this.planeHeight; }
            set 
            {
                // Checked against the plane bounds, although ManageBrowsableProps always hides
                // this property and it is neither saved nor loaded.
                if ((value <= 0.0) || (value > 2000000.0))
                    return;
                this.planeHeight = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(true)]
        [GlobalizedCategory("CAT3,4233")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        [DisplayName("1162")]
        [Description("1162")]
        public double SphereRadius
        {
            get { return this.sphereRadius; }
            set 
            {
                // Radii must be greater than 0 and at most 200000, a tenth of the plane limit. Any
                // other value is dropped without an error.
                if ((value <= 0.0) || (value > 200000.0))
                    return;
                // For example, 200000 is stored, but 200000.5 is ignored and the contour flag
                // stays as it was.
                this.sphereRadius = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(true)]
        [GlobalizedCategory("CAT3,4227")]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("1162")]
        [Description("1162")]
        public double CylinderStartRadius
        {
            get { return this.cylinderStartRadius; }
            set 
            {
                // Start and end radius share the sphere's bounds and are checked independently of
                // each other.
                if ((value <= 0.0) || (value > 200000.0))
                    return;
                this.cylinderStartRadius = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [GlobalizedCategory("CAT3,4227")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("1162")]
        [Description("1162")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double CylinderEndRadius
        {
            get { return this.cylinderEndRadius; }
            set 
            {
                // An end radius that differs from the start radius is accepted. No check compares
                // the two.
                if ((value <= 0.0) || (value > 200000.0))
                    return;
                this.cylinderEndRadius = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [GlobalizedCategory("CAT3,4227")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("3892")]
        [Description("3892")]
        public double CylinderLength
        {
            get { return this.cylinderLength; }
            set 
            {
                // The cylinder length shares the 200000 radius limit, not the 2000000 plane limit.
                if ((value <= 0.0) || (value > 200000.0))
                    return;
                // For example, 150000 is stored here, although the same value would be refused by
                // SphereRadius only if it were above 200000, not here.
                this.cylinderLength = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [GlobalizedCategory("CAT3,4227")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("4230")]
        [Description("4230")]
        public int CylinderArc
        {
            get { return this.cylinderArc; }
            set 
            {
                // The arc is a whole number of degrees from 1 to 360. A value of 0 or anything
                // above 360 is ignored.
                if ((value < 1) || (value > 360))
                    return;
                // Because the property is an int, a loaded record is read with
                // BitConverter.ToInt32 and then goes through the same 1 to 360 check.
                this.cylinderArc = value;
                this.SurfaceContourInvalid = true;
            }
        }

        // END MODEL
        #endregion

        #region PLACEMENT

        [ReadOnly(false)]
        [MergableProperty(false)]
        [DisplayName("252")]
        [Description("252")]
        [GlobalizedCategory("CAT4,4000")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [Browsable(true)]
        public double Top
        {
            // Returns the last value written to this edge. Later direct changes to ZLocation,
            // including the reset done by ModelBytes, do not move it.
            get { return this.top; }
            set 
            { 
                // Moving an outline edge moves the whole part along Z by the same amount. For
                // example, changing Top from 10 to 15 adds 5 to ZLocation. The ZLocation setter is
                // what marks the contour invalid.
                double tempChange = value - this.top;
                this.ZLocation = this.ZLocation + tempChange;
        
                // The stored edge is updated only after the shift is worked out, because the
                // difference uses the old value.
                this.top = value;
            }
        }

        [DisplayName("253")]
        [Description("253")]
        [GlobalizedCategory("CAT4,4000")]
        [Browsable(true)]
        [MergableProperty(false)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double Bottom
        {
            get { return this.bottom; }
            set 
            { 
                // Bottom shifts the same ZLocation as Top, so changing either edge moves the whole
                // part rather than resizing it.
                double tempChange = value - this.bottom;
                // For example, changing Bottom from 0 to -3 lowers ZLocation by 3. Raising Top by
                // 5 and lowering Bottom by 5 therefore leaves ZLocation where it was.
                this.ZLocation = this.ZLocation + tempChange;
                
                this.bottom = value;
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT4,4000")]
        [DisplayName("3625")]
        [MergableProperty(false)]
        [Description("3625")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double Front
        {
            get { return this.front; }
            set 
            { 
                // Front and Back both move the part along Y by their change.
                double tempChange = value - this.front;
                // The YLocation setter raises the contour flag, so this setter does not need to.
                // For example, changing Front from 2 to 7 adds 5 to YLocation.
                this.YLocation =  this.YLocation + tempChange;

                
                this.front = value;
            }
        }




        [DisplayName("3624")]
        [Description("3624")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT4,4000")]
        [MergableProperty(false)]
        [Browsable(true)]
        [ReadOnly(false)]
        public double Back
        {
            get { return this.back; }
            set 
            { 
                double tempChange = value - this.back;
                // Back moves YLocation in the same direction as Front, not the opposite one.
                // Raising Back by 4 also adds 4.
                this.YLocation = this.YLocation + tempChange;
                
                
                this.back = value;
            }
        }

        [DisplayName("251")]
        [MergableProperty(false)]
        [Description("251")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT4,4000")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double Left
        {
            get { return this.left; }
            set 
            { 
                // Left and Right both move the part along X by their change.
                double tempChange = value - this.left;
                // For example, changing Left from -10 to -6 adds 4 to XLocation.
                this.XLocation = this.XLocation + tempChange;
                
                
                this.left = value;
            }
        }


        [DisplayName("249")]
        [MergableProperty(false)]
        [Description("249")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT4,4000")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double Right
        {
            get { return this.right; }
            set
            {
                double tempChange = value - this.right;
                // Same sign as Left: an increase of any edge shifts XLocation up by that amount.
                this.XLocation = this.XLocation + tempChange;
                
                
                this.right = value;
            }
        }

        // END OUTLINE

        [DisplayName("4070")]
        [Description("4070")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT5,3999")]
        [MergableProperty(false)]
        [Browsable(true)]
        [ReadOnly(false)]
        public double XLocation
        {
            get { return this.xLocation; }
            set 
            { 
                // Every placement change marks the surface contour invalid, so the contour is
                // rebuilt from the new pose.
                this.xLocation = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(true)]
        [GlobalizedCategory("CAT5,3999")]
        [ReadOnly(false)]
        [MergableProperty(false)]
        [DisplayName("4071")]
        [Description("4071")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double YLocation
        {
            get { return this.yLocation; }
            set 
            { 
                this.yLocation = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [DisplayName("4072")]
        [Description("4072")]
        [GlobalizedCategory("CAT5,3999")]
        [ReadOnly(false)]
        [Browsable(true)]
        [MergableProperty(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ZLocation
        {
            // Changed by Top and Bottom edits as well as by direct writes. It is saved under the
            // record name Z.
            get { return this.zLocation; }
            set 
            { 
                this.zLocation = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [DisplayName("3491")]
        [Description("3491")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT5,3999")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [Browsable(true)]
        public double Roll
        {
            // Roll, Pitch and Yaw are stored as given, with no range limit or wrapping.
            get { return this.roll; }
            set 
            {
                this.roll = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [DisplayName("3492")]
        [Description("3492")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT5,3999")]
        public double Pitch
        {
            get { return this.pitch; }
            set 
            {
                // Assigning ModelBytes resets this to 0 through the setter, which also flags the
                // contour.
                this.pitch = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [DisplayName("3493")]
        [Description("3493")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [Browsable(true)]
        [GlobalizedCategory("CAT5,3999")]
        [ReadOnly(false)]
        public double Yaw
        {
            get { return this.yaw; }
            set 
            {
                this.yaw = value;
                this.SurfaceContourInvalid = true;
            }
        }

        #endregion

        #region INTERNAL PROPERTIES

        /// <summary>
        /// Changing the source neither rebuilds the geometry nor refreshes the grid. GetCStl and
        /// ManageBrowsableProps read the new value only when they are next called.
        /// </summary>
        [Browsable(false)]
        public CalriNo.LECDefinitions.STLType STLSource
        {
            get { return this.stlSource; }
            set 
            { 
                this.stlSource = value;
                this.SurfaceContourInvalid = true;
            }
        }

        [Browsable(false)]
        internal byte[] ModelBytes
        {
            // Returns the stored array itself, so a caller that edits its contents also changes
            // the bytes that will be saved.
            get { return this.modelBytes; }
            set
            {
                // Loading new model geometry resets the placement to the origin with no rotation.
                // The location fields are set directly, but Roll, Pitch and Yaw go through their
                // setters, so the contour always ends up marked invalid.
                this.modelBytes = value;
                this.xLocation = 0.0;
                this.yLocation = 0.0;
                this.zLocation = 0.0;
                this.Roll = 0.0;
                this.Pitch = 0.0;
                this.Yaw = 0.0;
                
            }
        }



        [Browsable(false)]
        internal byte[] ViewMatrixBytes
        {
            // Stored as given. No other state changes and the contour is not flagged.
            get { return this.viewMatrixBytes; }
            set 
            {   
                this.viewMatrixBytes = value;
            }
        }
        
        #endregion

        #region SATE PROPERTIES
        [GlobalizedCategory("CAT6,408")]
        [DisplayName("4023")]
        [Description("4023")]
        [Browsable(false)]
        public string RenderState
        {
            // Hidden by its attribute, but ManageBrowsableProps makes it visible while the model
            // is unlocked. It is not written to the job record.
            get { return this.renderState; }
            set { this.renderState = value; }
        }



        #endregion

        #region FLAGS

        [Browsable(false)]
        internal bool SurfaceContourInvalid
        {
            // Starts false. Every assignment inside this class writes true, so nothing here clears
            // it.
            get { return this.surfaceContourInvalid; }
            set { this.surfaceContourInvalid = value; }
        }
        #endregion
        #endregion

        #region OBJECT MANAGEMENT
    
        [Browsable(false)]
        public LECJob ParentJob
        {
            // A plain reference, neither saved as a record nor read anywhere else in this class.
            get { return this.parentJob; }
            set { this.parentJob = value;}
        }

        /// <summary>
        /// This count must match the number of records that PropertiesToBytes writes: 25 fixed
        /// records, plus one for each byte array that is not null. Add or remove a record in both
        /// places together.
        /// </summary>
        public int NumProperties()
        {
            // The counts follow the order of PropertiesToBytes. With both arrays present the
            // result is 27, and with neither it is 25.
            int numProperties = 0;

            ++numProperties;//modelLocked
            ++numProperties;//name
            ++numProperties;//fileName
            ++numProperties;//stlSource
            ++numProperties;//MarkingPlaneHeight
            ++numProperties;//ZCorrectionPlane
            ++numProperties;//AllowedAngleDeviation
            ++numProperties;//PlaneLength
            ++numProperties;//PlaneWidth
            ++numProperties;//SphereRadius
            ++numProperties;//CylinderStartRadius
            ++numProperties;//CylinderEndRadius
            ++numProperties;//CylinderLength
            ++numProperties;//CylinderArc
            ++numProperties;//XLocation
            ++numProperties;//YLocation
            ++numProperties;//ZLocation
            
            ++numProperties;//Marking0PointX
            ++numProperties;//Marking0PointY
            ++numProperties;//Marking0PointZ
            ++numProperties;//MarkingRotation
            
            ++numProperties;//Roll
            ++numProperties;//Pitch
            ++numProperties;//Yaw
            // This unnamed increment accounts for the ProjectionMode record.
            ++numProperties;

            // Matches the null test before the ModelBytes record, so an empty but non-null array
            // still counts as one record.
            if (this.modelBytes != null)
                ++numProperties;

            // Same rule for the view matrix, which is written after the model bytes.
            if (this.viewMatrixBytes != null)
                ++numProperties;
    
            return numProperties;
        }

        /// <summary>
        /// Reads one record, chosen by its name, from byteArray at the record's offset. Record
        /// names that are not recognised are skipped and still report SUCCESS.
        /// </summary>
        internal LECDefinitions.LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECCommonLib.LECPropertyHeader propRecord)
        {
            // Each branch compares the exact record name with ordinal string Equals, so names must
            // match what PropertiesToBytes writes, including letter case.
            if (propRecord.propertyName.Equals("ModelLocked"))
            {
                // BitConverter reads only the single byte at the offset for a bool.
                this.ModelLocked = (BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
                return LECDefinitions.LECResponse.SUCCESS;
                
            }
            // Strings are stored as UTF-16 (UnicodeEncoding), and the record size is a byte count,
            // not a character count.
            if (propRecord.propertyName.Equals("Name"))
            {
                //get the string
                this.Name = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            // A record of size zero decodes to an empty string rather than null.
            if (propRecord.propertyName.Equals("FileName"))
            {
                //get the string
                this.FileName = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECDefinitions.LECResponse.SUCCESS;
            }
           
            if (propRecord.propertyName.Equals("STLSource"))
            {
                // STLSource goes through its setter, which marks the contour invalid.
                this.STLSource = (LECDefinitions.STLType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("ProjectionMode"))
            {
                // The raw mode is assigned straight to the field. This bypasses the ProjectionMode
                // setter, so values the setter would not accept are kept.
                this.lpcProjectionMode = (LECDefinitions.LPCProjectionModes)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            // MarkingPlaneHeight and ZCorrectionPlane have no range checks, so any stored double
            // is taken as is.
            if (propRecord.propertyName.Equals("MarkingPlaneHeight"))
            {
                this.MarkingPlaneHeight = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("ZCorrectionPlane"))
            {
                this.ZCorrectionPlane = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("AllowedAngleDeviation"))
            {
                // Loaded values pass through the same range checks as grid edits. An out-of-range
                // stored value leaves the default in place.
                this.AllowedAngleDeviation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECDefinitions.LECResponse.SUCCESS;
            }
            // Each double is read from the 8 bytes at the offset. The plane and radius setters may
            // then refuse the value and keep the current one.
            if (propRecord.propertyName.Equals("PlaneLength"))
            {
                    this.PlaneLength = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("PlaneWidth"))
            {
                    this.PlaneWidth = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("SphereRadius"))
            {
                    this.SphereRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("CylinderStartRadius"))
            {
                    this.CylinderStartRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("CylinderEndRadius"))
            {
                    this.CylinderEndRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("CylinderLength"))
            {
                    this.CylinderLength = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("CylinderArc"))
            {
                    // Read as a 4-byte integer, because CylinderArc is written from an int.
                    this.CylinderArc = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            // X, Y and Z are stored under short record names. These names must match the ones
            // PropertiesToBytes writes.
            if (propRecord.propertyName.Equals("X"))
            {
                    // Loading X goes through XLocation and sets the location directly. The outline
                    // edges are not records, so they keep whatever values they already had.
                    this.XLocation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Y"))
            {
                    this.YLocation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Z"))
            {
                    this.ZLocation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Marking0PointX"))
            {
                    // The marking zero point and rotation go through their setters, so each record
                    // loaded also raises the contour flag.
                    this.Marking0PointX = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }    
            if (propRecord.propertyName.Equals("Marking0PointY"))
            {
                    this.Marking0PointY = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Marking0PointZ"))
            {
                    this.Marking0PointZ = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("MarkingRotation"))
            {
                    this.MarkingRotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Roll"))
            {
                    this.Roll = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Pitch"))
            {
                    this.Pitch = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("Yaw"))
            {
                    this.Yaw = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                    return LECDefinitions.LECResponse.SUCCESS;
            }
            // The field is set directly, not through ModelBytes. The setter would zero the X, Y,
            // Z, Roll, Pitch and Yaw values, which are written earlier in the record.
            if (propRecord.propertyName.Equals("ModelBytes"))
            {
                // A zero-size record leaves any existing array unchanged.
                if (propRecord.size > 0)
                {
                    // sizeof(byte) is 1, so this equals the record size in bytes.
                    int valueCount = propRecord.size / sizeof(byte);
                    // A new array is made for each load, so the model does not share the record
                    // buffer with the caller.
                    this.modelBytes = new byte[valueCount];
                    // BlockCopy throws if dataOffset plus size runs past the end of byteArray.
                    System.Buffer.BlockCopy(byteArray, propRecord.dataOffset, this.modelBytes, 0, propRecord.size);
                }
                return LECDefinitions.LECResponse.SUCCESS;
            }
            if (propRecord.propertyName.Equals("ViewMatrixBytes"))
            {
                if (propRecord.size > 0)
                {
                    int valueCount = propRecord.size / sizeof(byte);
                    this.viewMatrixBytes = new byte[valueCount];
                    System.Buffer.BlockCopy(byteArray, propRecord.dataOffset, this.viewMatrixBytes, 0, propRecord.size);
                }
                return LECDefinitions.LECResponse.SUCCESS;
            }
            // Reached for any name not matched above. The caller gets the same SUCCESS as for a
            // record that was handled.
            return LECDefinitions.LECResponse.SUCCESS;
        }

        /// <summary>
        /// Appends each property as a named record through objutils. The order and names here are
        /// what PropertyFromBytes matches against, and the count must agree with NumProperties.
        /// Returns the updated propertiesStart.
        /// </summary>
        internal int PropertiesToBytes(ref byte[] byteArray, string structName, Int32 arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] tempByteArray = null;

            // BitConverter turns a bool into a single byte, which matches the one-byte read in
            // PropertyFromBytes.
            tempByteArray = BitConverter.GetBytes(this.ModelLocked);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ModelLocked", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Each UTF-16 code unit is two bytes, so the record is twice as long in bytes as the
            // name is in characters.
            tempByteArray = (new UnicodeEncoding()).GetBytes(this.Name);
            objutils.GetPropertyHeaders(ref byteArray,  structName, "Name", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // UnicodeEncoding.GetBytes throws on a null string, so FileName must hold at least an
            // empty string when this runs.
            tempByteArray = (new UnicodeEncoding()).GetBytes(this.FileName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FileName", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);


            // A model read from disk is saved as FileFromMemory2. When the job is reloaded,
            // GetCStl then builds the model from the embedded ModelBytes rather than reading the
            // file again.
            LECDefinitions.STLType sourceType = this.STLSource;
            // Only the saved copy changes. The model's own STLSource stays FileFromMemory1.
            if(sourceType == LECDefinitions.STLType.FileFromMemory1)
            {
                sourceType = LECDefinitions.STLType.FileFromMemory2;
            }
            // Written as a 4-byte int, which matches the ToInt32 read on load.
            tempByteArray = System.BitConverter.GetBytes((int)sourceType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "STLSource", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The raw internal mode is written, not the mapped ProjectionMode value.
            tempByteArray = System.BitConverter.GetBytes((int)this.lpcProjectionMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ProjectionMode", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);


            // Doubles are read through their getters and written as 8 bytes each.
            tempByteArray = System.BitConverter.GetBytes(this.MarkingPlaneHeight);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MarkingPlaneHeight", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.ZCorrectionPlane);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ZCorrectionPlane", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.AllowedAngleDeviation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "AllowedAngleDeviation", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The range-checked values can only ever hold what their setters accepted, so each
            // saved value passes the same check when it is loaded again.
            tempByteArray = System.BitConverter.GetBytes(this.PlaneLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PlaneLength", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.PlaneWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PlaneWidth", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.SphereRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SphereRadius", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.CylinderStartRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CylinderStartRadius", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.CylinderEndRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CylinderEndRadius", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.CylinderLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CylinderLength", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // CylinderArc is an int, so this record is 4 bytes, unlike the 8-byte doubles around
            // it.
            tempByteArray = System.BitConverter.GetBytes(this.CylinderArc);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CylinderArc", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // XLocation is saved under the short name X. The next two records use Y and Z the same
            // way.
            tempByteArray = System.BitConverter.GetBytes(this.XLocation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "X", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.YLocation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Y", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.ZLocation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Z", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.Marking0PointX);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Marking0PointX", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.Marking0PointY);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Marking0PointY", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.Marking0PointZ);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Marking0PointZ", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.MarkingRotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MarkingRotation", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Roll, Pitch and Yaw are written before the byte arrays, so on load they are set
            // before the model bytes arrive.
            tempByteArray = System.BitConverter.GetBytes(this.Roll);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Roll", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.Pitch);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Pitch", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempByteArray = System.BitConverter.GetBytes(this.Yaw);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Yaw", ref tempByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The byte arrays are written last, and only when they are present. This matches the
            // conditional increments in NumProperties.
            if(this.modelBytes != null)
                objutils.GetPropertyHeaders( ref byteArray,  structName, "ModelBytes", ref this.modelBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
    
            // Both array records pass 0 as their rank, where every other record passes arrayRank.
            if(this.viewMatrixBytes != null)
                objutils.GetPropertyHeaders( ref byteArray,  structName, "ViewMatrixBytes", ref this.viewMatrixBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
          

            // The caller gets the advanced propertiesStart. jumpTableStart and numProperties come
            // back updated through ref as well.
            return propertiesStart;
        }

        /// <summary>
        /// Rebuilds the grid labels, adding the current unit or degree suffix, and sets which
        /// properties are shown. The result depends on the lock state and the model source. Call it
        /// again after either of these changes.
        /// </summary>
        internal void ManageBrowsableProps()
        {

            //AllowedAngleDeviation
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("AllowedAngleDeviation", LocStr.GetLocStr(3996) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            //MarkingPlaneHeight
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkingPlaneHeight", LocStr.GetLocStr(3837) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //ZCorrectionPlane
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZCorrectionPlane", LocStr.GetLocStr(4219) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);

            //YMirrorToTop
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToTop", LocStr.GetLocStr(4226) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            // YMirrorToZOrigin
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToZOrigin", LocStr.GetLocStr(4357) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
               
            //HousingToTop
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("HousingToTop", LocStr.GetLocStr(4359) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //HousingToZOrigin
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("HousingToZOrigin", LocStr.GetLocStr(4358) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);

            //Analytical

            //PlaneLength
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("PlaneLength", LocStr.GetLocStr(3892) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //PlaneWidth
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("PlaneWidth", LocStr.GetLocStr(1650) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //PlaneHeight
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("PlaneHeight", LocStr.GetLocStr(1651) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //SphereRadius
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("SphereRadius", LocStr.GetLocStr(1162) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //CylinderStartRadius
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("CylinderStartRadius", LocStr.GetLocStr(1162) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //CylinderEndRadius
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("CylinderEndRadius", LocStr.GetLocStr(1162) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //CylinderLength
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("CylinderLength", LocStr.GetLocStr(3892) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //CylinderArc
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("CylinderArc", LocStr.GetLocStr(4230) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);

            //Placement

            //Top
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Top", LocStr.GetLocStr(252) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Bottom
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Bottom", LocStr.GetLocStr(253) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Front
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Front", LocStr.GetLocStr(3625) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Back
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Back", LocStr.GetLocStr(3624) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Left
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Left", LocStr.GetLocStr(251) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Right
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Right", LocStr.GetLocStr(249) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //XLocation
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("XLocation", LocStr.GetLocStr(4070) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //YLocation
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("YLocation", LocStr.GetLocStr(4071) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //ZLocation
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZLocation", LocStr.GetLocStr(4072) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            //Roll
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Roll", LocStr.GetLocStr(3491) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            //Pitch
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Pitch", LocStr.GetLocStr(3492) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            //Yaw
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("Yaw", LocStr.GetLocStr(3493) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
               
            //If the tool is STL, always display the file path.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FileName", (this.STLSource == CalriNo.LECDefinitions.STLType.FileFromMemory1), ref this.instanceProperties);

            // As written, both flags stay false, so every cylinder and sphere property below is
            // hidden.
            bool cylinderVisible = false;
            bool sphereVisible = false;

            // The projection mode can be edited only while the model is unlocked and not in
            // Rotational mode.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ProjectionMode", (!this.ModelLocked && this.lpcProjectionMode!=LECDefinitions.LPCProjectionModes.Rotational), ref this.instanceProperties);

            // The ternary gives false while the model is locked and the cylinder flag otherwise.
            // The same form is used for every cylinder field below.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Marking0PointX", this.ModelLocked ? false : cylinderVisible , ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Marking0PointY", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Marking0PointZ", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkingRotation", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);

            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisPointX", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisPointY", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisPointZ", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisVectorX", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisVectorY", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderAxisVectorZ", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderRadius", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ChordError", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            // Angle deviation, plane height and Z correction depend only on the lock, not on the
            // model source.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AllowedAngleDeviation", !this.ModelLocked, ref this.instanceProperties);//cylinder+plane
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkingPlaneHeight", !this.ModelLocked, ref this.instanceProperties);//cylinder + plane
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZCorrectionPlane", !this.ModelLocked, ref this.instanceProperties);//cylinder + plane

            // Plane size is editable only for Projection models. PlaneHeight is never shown.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlaneLength", !this.ModelLocked && this.STLSource == LECDefinitions.STLType.Projection, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlaneWidth", !this.ModelLocked && this.STLSource == LECDefinitions.STLType.Projection, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlaneHeight", false, ref this.instanceProperties);
         
            // Sphere radius follows its own flag rather than the cylinder flag.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SphereRadius", this.ModelLocked ? false : sphereVisible, ref this.instanceProperties);
            
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderStartRadius", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderEndRadius", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderLength", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CylinderArc", this.ModelLocked ? false : cylinderVisible, ref this.instanceProperties);


            // Locking the model hides all the placement and orientation fields.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Top", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Bottom", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Front", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Back", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Left", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Right", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XLocation", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YLocation", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZLocation", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Roll", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch", !this.ModelLocked, ref this.instanceProperties);
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Yaw", !this.ModelLocked, ref this.instanceProperties);


            // RenderState follows the lock in the same way as the placement fields.
            CalriNo.LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RenderState", !this.ModelLocked, ref this.instanceProperties);

            //Reload the property descriptors.
            
            TypeDescriptor.Refresh(this);

        }

        /// <summary>
        /// Builds the model geometry for the current source and fills stl from it.
        /// </summary>
        internal LECDefinitions.LECResponse GetCStl(ref STL.CStl stl)
        {

            // Each path that reaches the final call has just assigned baseSTL, so geometry from an
            // earlier call is never returned.
            switch (this.STLSource)
            {

                case LECDefinitions.STLType.Projection:
                    // PlaneSTL is given this model itself, not a copy of its values.
                    this.baseSTL = new PlaneSTL(this);
                    break;

                // A file source is read from disk each time. Assigning ModelBytes also resets the
                // placement to the origin.
                case LECDefinitions.STLType.FileFromMemory1:
                    //Read the file provided
                    if(!File.Exists(this.fileName))
                    {
                        // Returned before ModelBytes is touched, so any existing byte array and
                        // the placement stay as they were.
                        return LECDefinitions.LECResponse.FILE_DOESNT_EXIST;
                    }
                    // File.ReadAllBytes can still throw if the file is removed or cannot be opened
                    // after the Exists check.
                    this.ModelBytes = System.IO.File.ReadAllBytes(this.fileName);
                    // FileSTL gets the path, the bytes just read and this model.
                    this.baseSTL = new FileSTL(this.fileName, this.ModelBytes, this);
                    break;

                // This uses bytes already loaded from the job record, so no file access is needed.
                case LECDefinitions.STLType.FileFromMemory2:
                    //Use the bytes provided from the incoming whole-object structure
                    this.baseSTL = new FileSTL(this.fileName, this.ModelBytes, this);
                    // The placement is not reset here, because the ModelBytes setter is not used
                    // on this path.
                    break;
                // No geometry is built for these sources, so none from an earlier source is reused.
                case LECDefinitions.STLType.Analytical:
                default:
                    return LECDefinitions.LECResponse.AL_ERROR_NOT_IMPLEMENTED;
            }

            // Returns whatever response the built geometry reports while filling stl.
            return this.baseSTL.GetCStl(ref stl);
        }
        #endregion
    }
}
