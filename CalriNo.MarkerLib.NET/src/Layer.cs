using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

// class file for the Layer class 

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Class that describes in each instance the graphical properties
    /// of one layer within a project.  Through this class various kinds of elements
    /// within the mark list and in the zoom window can be colored differently according to the
    /// layer they belong to.
    /// </summary>
    [TypeConverter(typeof(LayerConverter))]
    public sealed class Layer : GlobalizedObject, IDisposable
    {
        /// <summary>
        /// Defines different styles for lines in the Mark list and/or in the LEC Control
        /// </summary>
        internal enum MarkPenTask
        {
            /// <summary>
            /// Outlines of marks unselected
            /// </summary>
            OutlineUnselected = 0,

            /// <summary>
            /// Outlines of marks selected
            /// </summary>
            OutlineSelected,

            /// <summary>
            /// Outlines of selected marks disabled 
            /// </summary>
            OutlineSelectedDisabled,

            /// <summary>
            /// Outlines of deselected marks disabled 
            /// </summary>
            OutlineUnselectedDisabled,

            /// <summary>
            /// Fill of unselected marks
            /// </summary>
            FillUnselected,

            /// <summary>
            /// Fill of selected marks
            /// </summary>
            FillSelected,

            /// <summary>
            /// Transform
            /// </summary>
            Transform,

            /// <summary>
            /// Segment Outline unselected
            /// </summary>
            SegmentOutlineUnselected,

            /// <summary>
            /// Segment Outline selected
            /// </summary>
            SegmentOutlineSelected,

            /// <summary>
            /// Segment Lead-In
            /// </summary>
            SegmentLeadIn,
           
            /// <summary>
            /// Segment Lead-Out
            /// </summary>
            SegmentLeadout,
        }

        /// <summary>
        /// Defines different styles for lines in the Mark list and/or in the LEC Control
        /// </summary>
        internal enum JumpPenTask
        {
            /// <summary>
            /// Line default usage (through the project tree)
            /// </summary>
            Default = 0,

            /// <summary>
            /// Jumps of unselected marks
            /// </summary>
            OutlineJumpUnselected,

            /// <summary>
            /// Jumps of selected marks disabled     
            /// </summary>
            OutlineJumpSelectedDisabled,
 
            /// <summary>
            /// Jumps of selected marks
            /// </summary>
            OutlineJumpSelected,

            /// <summary>
            /// Fill jumps of unselected marks
            /// </summary>
            FillJumpUnselected,

            /// <summary>
            /// Fill jumps of selected marks
            /// </summary>
            FillJumpSelected,

            /// <summary>
            /// Segment Jumps unselected
            /// </summary>
            SegmentJumpUnselected,

            /// <summary>
            /// Segment Jumps selected
            /// </summary>
            SegmentJumpSelected,
        }

        /// <summary>
        /// Defines different styles for lines in the Mark list and/or in the LEC Control
        /// </summary>
        internal enum RadialPenTask
        {
            /// <summary>
            /// Baseline Selected
            /// </summary>
            Selected = 0
        }

        #region Constructors
        /// <summary>
        /// Default constructor, just to have one.
        /// </summary>
        public Layer()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
        }
        #endregion Constructors

        /// <summary>
        /// converts a Layer to a string representation by returning the name
        /// </summary>
        /// <returns>The name of the layer.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Implementation for IDispose interface.  
        /// Makes sure the resources allocated by Pen objects are freed.
        /// </summary>
        public void Dispose()
        {
            if(this.markPen != null)
            {
                this.markPen.Dispose();
            }
            if(this.markPenSelected != null)
            {
                this.markPenSelected.Dispose();
            }
            if(this.jumpPen != null)
            {
                this.jumpPen.Dispose();
            }
            if(this.jumpPenSelected != null)
            {
                this.jumpPenSelected.Dispose();
            }
            if(this.baselinePen != null)
            {
                this.baselinePen.Dispose();
            }
            if(this.ascentPen != null)
            {
                this.ascentPen.Dispose();
            }
            if(this.descentPen != null)
            {
                this.descentPen.Dispose();
            }
        }

        #region Common properties
        /// <summary>
        /// Name of the layer.
        /// </summary>
        /// 			
        #region "Name" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("219"),
        Description("219"),
        Browsable(true)
        ]
        public string Name
        {
            get 
            {
                return name;
            }
            set 
            {
                if(value.Length > 255)
                {
                    value = value.Remove(255);
                }
                name = value;
            }
        }

        /// <summary>
        /// The layers.Markable flag defines if the marks in the layer are markable or not.
        /// </summary>
        /// <remarks>This flag has priority over the mark.Markable flag.</remarks>
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3415"),
        Description("3415"),
        Browsable(true),
        TypeConverter(typeof(BooleanYesNoConverter))
        ]       
        public bool Markable
        {
            get 
            {
                return this.markable;
            }
            set 
            {
                this.markable = value;
            }
        }
        #endregion "Markable"

        /// <summary>
        /// The layers.Locked flag defines if the layer is locked or not.
        /// </summary>
        /// <remarks>This flag has priority over the mark.Locked flag.</remarks>
        #region "Locked" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3193"),
        Description("3193"),
        Browsable(true),
        TypeConverter(typeof(BooleanYesNoConverter))
        ]       
        public bool Locked
        {
            get 
            {
                return this.locked;
            }
            set 
            {
                this.locked = value;
            }

        }
        #endregion "Locked"

        /// <summary>
        /// The layers.Visible flag defines if the marks in this layer are shown or not.
        /// </summary>
        /// <remarks>This flag has priority over the visible mark setting in the mark list.</remarks>
        #region "Visible" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3416"),
        Description("3416"),
        Browsable(true),
        TypeConverter(typeof(BooleanYesNoConverter))
        ]       
        public bool Visible
        {
            get 
            {
                return this.visible;
            }
            set 
            {
                this.visible = value;
            }
        }
        #endregion "Visible"

        #region "LockedColor" 
        /// <summary>
        /// The color of the lock symbol which is shown when a mark is locked.
        /// </summary>
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3193"),
        Description("3193"),
        Browsable(true)
        ]       
        public Color LockedColor
        {
            get
            {
                return this.lockedColor;
            }
            set
            {
                this.lockedColor = value;
            }
        }
        #endregion #region "LockedColor"
        #endregion Common properties

        #region Properties for markJump
        /// <summary>
        /// Color of the jumps in non selected layers.
        /// </summary>
        #region "OutlineJumpColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("4460"),
        Description("4460"),
        Browsable(true),
        ]       
        public Color OutlineJumpColorUnselected
        {
            get
            {
                return this.outlineJumpColorUnselected;
            }
            set
            {
                this.outlineJumpColorUnselected = value;
            }
        }

        #endregion "OutlineJumpColorUnselected"

        /// <summary>
        ///  Color of jumps in selected layers, when the project is disabled..
        /// </summary>
        #region "OutlineJumpColorSelectedDisabled" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3421"),
        Description("3421"),
        Browsable(true),
        ]       
        public Color OutlineJumpColorSelectedDisabled
        {
            get
            {
                return this.outlineJumpColorSelectedDisabled;
            }
            set
            {
                this.outlineJumpColorSelectedDisabled = value;
            }
        }
        #endregion "OutlineJumpColorSelectedDisabled"

        /// <summary>
        ///  Color of jumps in selected layers, when the project is enabled.
        /// </summary>
        #region "OutlineJumpColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3422"),
        Description("3422"),
        Browsable(true),
        ]
        public Color OutlineJumpColorSelected
        {
            get
            {
                return this.outlineJumpColorSelected;
            }
            set
            {
                this.outlineJumpColorSelected = value;
            }
        }
        #endregion "OutlineJumpColorSelected"
        #endregion Properties for markJump

        #region Properties for markOutline
        /// <summary>
        /// Color of an unselected marks outline.
        /// </summary>
        #region "OutlineMarkColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3417"),
        Description("3417"),
        Browsable(true),
        ]       
        public Color OutlineMarkColorUnselected
        {
            get
            {
                return this.outlineMarkColorUnselected;
            }
            set
            {
                this.outlineMarkColorUnselected = value;
            }
        }
        #endregion "OutlineMarkColorUnselected"

        /// <summary>
        /// Color of an unselected marks outline when the project is disabled.
        /// </summary>
        #region "OutlineMarkColorUnselectedDisabled" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3418"),
        Description("3418"),
        Browsable(true),
        ]       
        public Color OutlineMarkColorUnselectedDisabled
        {
            get
            {
                return this.outlineMarkColorUnselectedDisabled;
            }
            set
            {
                this.outlineMarkColorUnselectedDisabled = value;
            }
        }
        #endregion "#region "OutlineMarkColorUnselectedDisabled"""

        /// <summary>
        /// Color of a selected marks outline when the project is disabled.
        /// </summary>
        #region "OutlineMarkColorSelectedDisabled" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3419"),
        Description("3419"),
        Browsable(true),
        ]
        public Color OutlineMarkColorSelectedDisabled
        {
            get
            {
                return this.outlineMarkColorSelectedDisabled;
            }
            set
            {
                this.outlineMarkColorSelectedDisabled = value;
            }
        }
        #endregion "OutlineMarkColorSelectedDisabled"

        /// <summary>
        /// Color of a selected marks outline.
        /// </summary>
        #region "OutlineMarkColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3420"),
        Description("3420"),
        Browsable(true),
        ]       
        public Color OutlineMarkColorSelected
        {
            get
            {
                return this.outlineMarkColorSelected;
            }
            set
            {
                this.outlineMarkColorSelected = value;
            }
        }
        #endregion "OutlineMarkColorSelected"
        #endregion Properties for markOutline

        #region Properties for markFill
        /// <summary>
        /// Color of the fill jumps in unselected layers.
        /// </summary>
        #region "FillJumpColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("4461"),
        Description("4461"),
        Browsable(true),
        ]
        public Color FillJumpColorUnselected
        {
            get
            {
                return this.fillJumpColorUnselected;
            }
            set
            {
                this.fillJumpColorUnselected = value;
            }
        }
        #endregion "FillJumpColorUnselected"

        /// <summary>
        /// Color of the fill jumps in selected layers.
        /// </summary>
        #region "FillJumpColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3425"),
        Description("3425"),
        Browsable(true),
        ]
        public Color FillJumpColorSelected
        {
            get
            {
                return this.fillJumpColorSelected;
            }
            set
            {
                this.fillJumpColorSelected = value;
            }
        }
        #endregion "FillJumpColorSelected"

        /// <summary>
        /// Color of the fill of unselected marks.
        /// </summary>
        #region "FillFillMarkColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3423"),
        Description("3423"),
        Browsable(true),
        ]
        public Color FillMarkColorUnselected
        {
            get
            {
                return this.fillMarkColorUnselected;
            }
            set
            {
                this.fillMarkColorUnselected = value;
            }
        }
        #endregion "FillFillMarkColorUnselected"

        /// <summary>
        /// Color of the fill of selected marks.
        /// </summary>
        #region "FillFillMarkColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3424"),
        Description("3424"),
        Browsable(true),
        ]
        public Color FillMarkColorSelected
        {
            get
            {
                return this.fillMarkColorSelected;
            }
            set
            {
                this.fillMarkColorSelected = value;
            }
        }
        #endregion "FillFillMarkColorSelected"
        #endregion Properties for markFill

        #region Properties for markSegment
        /// <summary>
        /// Color of segment jumps in unselected layers.
        /// </summary>
        #region "SegmentJumpColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3678"),
        Description("3678"),
        Browsable(true),
        ]
        public Color SegmentJumpColorUnselected
        {
            get
            {
                return this.segmentJumpColorUnselected;
            }
            set
            {
                this.segmentJumpColorUnselected = value;
            }
        }
        #endregion "SegmentJumpColorUnselected"

        /// <summary>
        /// Color of segment jumps in selected layers.
        /// </summary>
        #region "SegmentJumpColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3679"),
        Description("3679"),
        Browsable(true),
        ]
        public Color SegmentJumpColorSelected
        {
            get
            {
                return this.segmentJumpColorSelected;
            }
            set
            {
                this.segmentJumpColorSelected = value;
            }
        }
        #endregion "SegmentJumpColorSelected"

        /// <summary>
        /// Color of the outline of segments within unselected layers.
        /// </summary>
        #region "SegmentFunctionOutlineColorUnselected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3676"),
        Description("3676"),
        Browsable(true),
        ]
        public Color SegmentMarkColorUnselected
        {
            get
            {
                return this.segmentMarkColorUnselected;
            }
            set
            {
                this.segmentMarkColorUnselected = value;
            }
        }
        #endregion "SegmentMarkColorUnselected"

        /// <summary>
        /// Color of the outline of segments within selected layers.
        /// </summary>
        #region "SegmentFunctionOutlineColorSelected" 
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3677"),
        Description("3677"),
        Browsable(true),
        ]
        public Color SegmentMarkColorSelected
        {
            get
            {
                return this.segmentMarkColorSelected;
            }
            set
            {
                this.segmentMarkColorSelected = value;
            }
        }
        #endregion "SegmentMarkColorSelected"
        #endregion Properties for markSegment

        #region Ungrouped Properties
        #region "TransformColor" 
        /// <summary>
        /// Color for transforming marks.
        /// </summary>
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("3426"),
        Description("3426"),
        Browsable(true),
        ]
        public Color TransformColor
        {
            get
            {
                return this.transformColor;
            }
            set
            {
                this.transformColor = value;
            }
        }
        #endregion "TransformColor"

        #region "SegmentLeadInColor" 
        /// <summary>
        /// Color for the segment lead-in.
        /// </summary>
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("4499"),
        Description("4499"),
        Browsable(true),
        ]
        public Color LeadInColor
        {
            get
            {
                return this.leadInColor;
            }
            set
            {
                this.leadInColor = value;
            }
        }
        #endregion "LeadInColor"

        #region "SegmentLeadOutColor" 
        /// <summary>
        /// Color for the segment lead-Out.
        /// </summary>
        [
        GlobalizedCategoryAttribute("CAT1,611"),
        ReadOnly(false),
        DisplayName("4500"),
        Description("4500"),
        Browsable(true),
        ]
        public Color LeadOutColor
        {
            get
            {
                return this.leadOutColor;
            }
            set
            {
                this.leadOutColor = value;
            }
        }
        #endregion "LeadOutColor"

        #region "LayerRef" 
        /// <summary>
        /// the reference id for the layer.
        /// </summary>
        [
        Browsable(false),
        ]
        internal ulong LayerRef
        {
            get
            {
                return this.layerRef;
            }
            set
            {
                this.layerRef = value;
            }
        }
        #endregion "LayerRef"
        #endregion Ungrouped Properties

        #region LEC related functions

        /// <summary>
        /// Return the number of properties this class has
        /// </summary>
        /// <returns> Number of properties of this class </returns>
        public static int NumProperties()
        {
            int propCount = 0;

            propCount++;        // Name
            propCount++;        // Visible;
            propCount++;        // Markable
            propCount++;        // Locked
            propCount++;        // LockedColor
            propCount++;        // OutlineJumpColorUnselected
            propCount++;        // OutlineJumpColorSelectedDisabled
            propCount++;        // OutlineJumpColorSelected
            propCount++;        // OutlineMarkColorUnselected
            propCount++;        // OutlineMarkColorUnselectedDisabled
            propCount++;        // OutlineMarkColorSelectedDisabled
            propCount++;        // OutlineMarkColorSelected
            propCount++;        // FillJumpColorUnselected
            propCount++;        // FillJumpColorSelected
            propCount++;        // FillMarkColorUnselected
            propCount++;        // FillMarkColorSelected
            propCount++;        // SegmentJumpColorUnselected
            propCount++;        // SegmentJumpColorSelected
            propCount++;        // SegmentMarkColorUnselected
            propCount++;        // SegmentMarkColorSelected
            propCount++;        // TransformColor
            propCount++;        // LeadInColor
            propCount++;        // LeadOutColor
            propCount++;

            return propCount;
        }


        /// <summary>
        /// Parse property from File to a class of this type
        /// </summary>
        /// <param name="layer"> Reference to the class instance </param>
        /// <param name="byteArray"> The data as stream of bytes </param>
        /// <param name="propRecord"> Property record to which we write the current element </param>
        /// <returns> An error code to indicate failure </returns>
        internal static LECResponse PropertyFromBytes( ref Layer layer, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if( propRecord.propertyName.Equals( "LayerName"))        // Name
            {
                layer.Name = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
            }
            else if( propRecord.propertyName.Equals( "Visible"))        // Visible;
            {
                layer.Visible = BitConverter.ToBoolean( byteArray, propRecord.dataOffset);
            }
            else if( propRecord.propertyName.Equals( "Markable"))        // Markable
            {
                layer.Markable = BitConverter.ToBoolean( byteArray, propRecord.dataOffset);
            }
            else if( propRecord.propertyName.Equals( "Locked"))        // Locked
            {
                layer.Locked = BitConverter.ToBoolean( byteArray, propRecord.dataOffset);
            }
            else if( propRecord.propertyName.Equals( "LockedCol"))        //# LockedColor
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.LockedColor = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }

            else if( propRecord.propertyName.Equals( "OutlJumpColUnsel"))        //# OutlineJumpColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineJumpColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlJumpColSelDis"))        //# OutlineJumpColorSelectedDisabled
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineJumpColorSelectedDisabled = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlJumpColSel"))        //# OutlineJumpColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineJumpColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlColUnsel"))        //# OutlineMarkColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineMarkColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlColUnselDis"))        //OutlineMarkColorUnselectedDisabled
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineMarkColorUnselectedDisabled = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlColSelDis"))        //# OutlineMarkColorSelectedDisabled
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineMarkColorSelectedDisabled = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlColSel"))        //# OutlineMarkColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.OutlineMarkColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }

            else if( propRecord.propertyName.Equals( "FillJumpColUnsel"))        //# FillJumpColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.FillJumpColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "FillJumpColSel"))        //# FillJumpColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.FillJumpColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "FillColUnsel"))        //# FillMarkColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.FillMarkColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "FillColSel"))        //# FillMarkColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.FillMarkColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }

            else if( propRecord.propertyName.Equals( "JumpSegColUnsel"))        //# SegmentJumpColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.SegmentJumpColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "JumpSegColSel"))        //# SegmentJumpColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.SegmentJumpColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlSegColUnsel"))        //# SegmentMarkColorUnselected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.SegmentMarkColorUnselected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "OutlSegColSel"))        //# SegmentMarkColorSelected
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.SegmentMarkColorSelected = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "TransfCol"))        //# TransformColor
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.TransformColor = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "LeadInColor"))        //# LeadInColor
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.LeadInColor = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }
            else if( propRecord.propertyName.Equals( "LeadOutColor"))        //# LeadOutColor
            {
                try
                {
                    string str = new System.Text.UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size);
                    layer.LeadOutColor = ColorTranslator.FromHtml(str);
                }
                catch
                {
                    return LECResponse.LEC_OK;
                }
            }

            else
            {
                return LECResponse.LEC_OK;
            }

            return LECResponse.LEC_OK;
        }


        /// <summary>
        /// Transferring all element properties from this class instance to the data buffer
        /// </summary>
        /// <param name="layer"> Reference to the class instance </param>
        /// <param name="byteArray"> Reference to the data buffer</param>
        /// <param name="structName"> Name of the structure to which the data belongs </param>
        /// <param name="arrayRank"> if not arrayed, 1, otherwise the index into this array </param>
        /// <param name="jumpTableStart"> offset of the jump table within the data buffer </param>
        /// <param name="propertiesStart"> offset of the table of the other properties </param>
        /// <param name="numProperties"> number of properties for this structure </param>

        /// <returns> class centered property offset for test and debugging purposes only </returns>
        internal static int PropertiesToBytes(ref Layer layer, ref byte[] byteArray, string structName, int arrayRank,
            ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] tempArray = null;

            tempArray = new System.Text.UnicodeEncoding().GetBytes( layer.Name);            // Name
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "LayerName",
                ref tempArray, arrayRank, ref jumpTableStart, 
                ref propertiesStart, ref numProperties);

            tempArray = BitConverter.GetBytes( layer.Visible);                              // Visible;
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "Visible",
                ref tempArray, arrayRank, ref jumpTableStart, 
                ref propertiesStart, ref numProperties);

            tempArray = BitConverter.GetBytes( layer.Markable);                             // Markable
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "Markable",
                ref tempArray, arrayRank, ref jumpTableStart, 
                ref propertiesStart, ref numProperties);

            tempArray = BitConverter.GetBytes( layer.Locked);                               // Locked
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "Locked",
                ref tempArray, arrayRank, ref jumpTableStart, 
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.LockedColor));    // LockedColor
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "LockedCol",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineJumpColorUnselected));    // OutlineJumpColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlJumpColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineJumpColorSelectedDisabled));    // OutlineJumpColorSelectedDisabled
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlJumpColSelDis",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineJumpColorSelected));    // OutlineJumpColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlJumpColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineMarkColorUnselected));    // OutlineMarkColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineMarkColorUnselectedDisabled));    // OutlineMarkColorUnselectedDisabled
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlColUnselDis",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineMarkColorSelectedDisabled));    // OutlineMarkColorSelectedDisabled
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlColSelDis",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.OutlineMarkColorSelected));    // OutlineMarkColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.FillJumpColorUnselected));    // FillJumpColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "FillJumpColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.FillJumpColorSelected));    // FillJumpColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "FillJumpColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.FillMarkColorUnselected));    // FillMarkColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "FillColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.FillMarkColorSelected));    // FillMarkColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "FillColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.SegmentJumpColorUnselected));    // SegmentJumpColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "JumpSegColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.SegmentJumpColorSelected));    // SegmentJumpColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "JumpSegColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.SegmentMarkColorUnselected));    // SegmentMarkColorUnselected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlSegColUnsel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.SegmentMarkColorSelected));    // SegmentMarkColorSelected
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "OutlSegColSel",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.TransformColor));    // TransformColor
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "TransfCol",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.LeadInColor));             // LeadInColor
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "LeadInColor",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            tempArray = new System.Text.UnicodeEncoding().GetBytes( ColorTranslator.ToHtml(layer.LeadOutColor));             // LeadOutColor
            objutils.GetPropertyHeaders(
                ref byteArray, structName, "LeadOutColor",
                ref tempArray, arrayRank, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            return propertiesStart;
        }


        /// <summary>
        /// Update TypeDescriptor to make browsable properties visible or invisible
        /// </summary>
        /// <param name="e"> Reference to the argument instance </param>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            if( e.selectedObjects == null || e.selectedObjects[0] == null)
            {
                return;
            }

            // LockedColor has precedence
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "LockedColor", (Locked), ref instanceProperties);

            // Dependend properties for Jump section
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineJumpColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineJumpColorSelectedDisabled", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineJumpColorSelected", 
                (Visible && !Locked), ref instanceProperties);

            // Dependend properties for Outline section
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineMarkColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineMarkColorUnselectedDisabled", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineMarkColorSelectedDisabled", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "OutlineMarkColorSelected", 
                (Visible && !Locked), ref instanceProperties);

            // Dependend properties for Fill section
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "FillJumpColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "FillJumpColorSelected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "FillMarkColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "FillMarkColorSelected", 
                (Visible && !Locked), ref instanceProperties);

            // Dependend properties for Segment section
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "SegmentJumpColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "SegmentJumpColorSelected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "SegmentMarkColorUnselected", 
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "SegmentMarkColorSelected", 
                (Visible && !Locked), ref instanceProperties);

            // Dependend properties for Transform section
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "TransformColor", 
                (Visible && !Locked), ref instanceProperties);

            // Dependend properties for Leadin and leadout
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "LeadInColor",
                (Visible && !Locked), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( "LeadOutColor", 
                (Visible && !Locked), ref instanceProperties);

            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
        #endregion LEC related functions

        /// <summary>
        /// Returns an internal pen object
        /// </summary>
        internal Pen GetMarkPen(MarkPenTask task, bool addArrows)
        {
            Pen p;

            switch(task)
            {
                case MarkPenTask.OutlineSelected:
                case MarkPenTask.FillSelected:
                case MarkPenTask.SegmentOutlineSelected:
                    if(addArrows != this.selectedMarkArrowsShown)
                    {
                        if(this.markPenSelected != null)
                        {
                            this.markPenSelected.Dispose();
                        }

                        this.markPenSelected = new Pen( Color.Black, -1f);

                        if(addArrows)
                        {
                            this.markPenSelected.CustomEndCap = new AdjustableArrowCap(4f, 4f);
                        }
                    }
                    // remember the current state
                    this.selectedMarkArrowsShown = addArrows;
                    break;

                default:
                    if(addArrows != this.unselectedMarkArrowsShown)
                    {
                        if(this.markPen != null)
                        {
                            this.markPen.Dispose();
                        }
                        this.markPen = new Pen( Color.Black, -1f);

                        if(addArrows)
                        {
                            this.markPen.CustomEndCap = new AdjustableArrowCap(4f, 4f);
                        }
                    }
                    // remember the current state
                    this.unselectedMarkArrowsShown = addArrows;
                    break;
            }

            p = null;
            switch(task)
            {
                case MarkPenTask.OutlineUnselected:
                    this.markPen.Color = this.OutlineMarkColorUnselected;
                    p = this.markPen;
                    break;

                case MarkPenTask.OutlineSelected:
                    this.markPenSelected.Color = this.OutlineMarkColorSelected;
                    p = this.markPenSelected;
                    break;

                case MarkPenTask.SegmentOutlineUnselected:
                    this.markPen.Color = this.SegmentMarkColorUnselected;
                    p = this.markPen;
                    break;

                case MarkPenTask.SegmentOutlineSelected:
                    this.markPenSelected.Color = this.SegmentMarkColorSelected;
                    p = this.markPenSelected;
                    break;

                case MarkPenTask.OutlineSelectedDisabled:
                    this.markPen.Color = this.OutlineMarkColorSelectedDisabled;
                    p = this.markPen;
                    break;

                case MarkPenTask.OutlineUnselectedDisabled:
                    this.markPen.Color = this.OutlineMarkColorUnselectedDisabled;
                    p = this.markPen;
                    break;

                case MarkPenTask.FillUnselected:
                    this.markPen.Color = this.FillMarkColorUnselected;
                    p = this.markPen;
                    break;

                case MarkPenTask.FillSelected:
                    this.markPenSelected.Color = this.FillMarkColorSelected;
                    p = this.markPenSelected;
                    break;

                case MarkPenTask.Transform:
                    this.markPen.Color = this.TransformColor;
                    p = this.markPen;
                    break;

                case MarkPenTask.SegmentLeadIn:
                    this.markPen.Color = this.LeadInColor;
                    p = this.markPen;
                    break;

                case MarkPenTask.SegmentLeadout:
                    this.markPen.Color = this.LeadOutColor;
                    p = this.markPen;
                    break;

                default:
                    p = this.markPen;
                    break;
            }
            return p;
        }

        /// <summary>
        /// Returns an internal pen object
        /// </summary>
        internal Pen GetJumpPen(JumpPenTask task, bool addArrows)
        {
            Pen p;

            switch(task)
            {
                case JumpPenTask.OutlineJumpSelected:
                case JumpPenTask.FillJumpSelected:
                case JumpPenTask.SegmentJumpSelected:
                    if(addArrows != this.selectedJumpArrowsShown)
                    {
                        if(this.jumpPenSelected != null)
                        {
                            this.jumpPenSelected.Dispose();
                        }
                        this.jumpPenSelected = new Pen( Color.Black, -1f);

                        if(addArrows)
                        {
                            this.jumpPenSelected.CustomEndCap = new AdjustableArrowCap(4f, 4f);
                        }
                    }
                    // remember the current state
                    this.selectedJumpArrowsShown = addArrows;
                    break;

                default:
                    if(addArrows != this.unselectedJumpArrowsShown)
                    {
                        if(this.jumpPen != null)
                        {
                            this.jumpPen.Dispose();
                        }
                        this.jumpPen = new Pen( Color.Black, -1f);

                        if(addArrows)
                        {
                            this.jumpPen.CustomEndCap = new AdjustableArrowCap(4f, 4f);
                        }
                    }
                    // remember the current state
                    this.unselectedJumpArrowsShown = addArrows;
                    break;
            }

            p = null;
            switch(task)
            {
                case JumpPenTask.Default:
                    this.jumpPen.Color = Color.Black;
                    p = this.jumpPen;
                    break;

                case JumpPenTask.OutlineJumpUnselected:
                    this.jumpPen.Color = this.OutlineJumpColorUnselected;
                    p = this.jumpPen;
                    break;

                case JumpPenTask.OutlineJumpSelectedDisabled:
                    this.jumpPen.Color = this.OutlineJumpColorSelectedDisabled;
                    p = this.jumpPen;
                    break;

                case JumpPenTask.OutlineJumpSelected:
                    this.jumpPenSelected.Color = this.OutlineJumpColorSelected;
                    p = this.jumpPenSelected;
                    break;

                case JumpPenTask.FillJumpUnselected:
                    jumpPen.Color = FillJumpColorUnselected;
                    p = jumpPen;
                    break;

                case JumpPenTask.FillJumpSelected:
                    jumpPenSelected.Color = FillJumpColorSelected;
                    p = jumpPenSelected;
                    break;

                case JumpPenTask.SegmentJumpUnselected:
                    jumpPen.Color = SegmentJumpColorUnselected;
                    p = jumpPen;
                    break;

                case JumpPenTask.SegmentJumpSelected:
                    jumpPenSelected.Color = SegmentJumpColorSelected;
                    p = jumpPenSelected;
                    break;

                default:
                    p = jumpPen;
                    break;
            }
            return p;
        }

        /// <summary>
        /// Returns an internal pen object
        /// </summary>
        internal Pen GetBaselinePen( RadialPenTask task)
        {
            switch( task)
            {
                case RadialPenTask.Selected:
                    baselinePen.Color = Color.Firebrick;
                    return baselinePen;

                default:
                    return baselinePen;
            }
        }

        /// <summary>
        /// Returns an internal pen object
        /// </summary>
        internal Pen GetAscentPen( RadialPenTask task)
        {
            switch(task)
            {
                case RadialPenTask.Selected:
                    ascentPen.Color = Color.DarkSeaGreen;
                    return ascentPen;

                default:
                   return ascentPen;
            }
        }

        /// <summary>
        /// Returns an internal pen object
        /// </summary>
        internal Pen GetDescentPen(RadialPenTask task)
        {
            switch(task)
            {
                case RadialPenTask.Selected:
                    descentPen.Color = Color.Plum;
                    return descentPen;

                default:
                    return descentPen;
            }
        }

        #region Internal Helper Methods
        /// <summary>
        /// Copies the properties of the layer argument to the this object.
        /// </summary>
        /// <param name="layer">the layer to me copied</param>
        internal void Copy( Layer layer)
        {
            name = layer.name;
            markable = layer.markable;
            locked = layer.locked;
            visible = layer.visible;
            lockedColor = layer.lockedColor;
            outlineJumpColorUnselected = layer.outlineJumpColorUnselected;
            outlineJumpColorSelectedDisabled = layer.outlineJumpColorSelectedDisabled;
            outlineJumpColorSelected = layer.outlineJumpColorSelected;
            outlineMarkColorUnselected = layer.outlineMarkColorUnselected;
            outlineMarkColorUnselectedDisabled = layer.outlineMarkColorUnselectedDisabled;
            outlineMarkColorSelectedDisabled = layer.outlineMarkColorSelectedDisabled;
            outlineMarkColorSelected = layer.outlineMarkColorSelected;
            fillJumpColorUnselected = layer.fillJumpColorUnselected;
            fillJumpColorSelected = layer.fillJumpColorSelected;
            fillMarkColorUnselected = layer.fillMarkColorUnselected;
            fillMarkColorSelected = layer.fillMarkColorSelected;
            segmentJumpColorUnselected = layer.segmentJumpColorUnselected;
            segmentJumpColorSelected = layer.segmentJumpColorSelected;
            segmentMarkColorUnselected = layer.segmentMarkColorUnselected;
            segmentMarkColorSelected = layer.segmentMarkColorSelected;
            transformColor = layer.transformColor;
            leadInColor = layer.leadInColor;
            leadOutColor = layer.leadOutColor;
            layerRef = layer.layerRef;
        }

        /// <summary>
        /// Clones itself.
        /// </summary>
        /// <returns>the clone.</returns>
        internal Layer Clone()
        {
            Layer layer = new Layer();
            layer.Copy(this);
            return layer;
        }
        #endregion Internal Helper Methods

        #region Member Variables
        private string name = LocStr.GetLocStr( 611);
        private bool markable = true;
        private bool locked = false;
        private bool visible = true;
        private Color lockedColor = Color.DarkGray;
        private Color outlineJumpColorUnselected = Color.LightGray;
        private Color outlineJumpColorSelectedDisabled = Color.Moccasin;
        private Color outlineJumpColorSelected = Color.Orange;
        private Color outlineMarkColorUnselected = Color.DarkGray;
        private Color outlineMarkColorUnselectedDisabled = Color.LightGray;
        private Color outlineMarkColorSelectedDisabled = Color.LightGray;
        private Color outlineMarkColorSelected = Color.Black;
        private Color fillJumpColorUnselected = Color.LightGreen;
        private Color fillJumpColorSelected = Color.MediumSeaGreen;
        private Color fillMarkColorUnselected = Color.DeepSkyBlue;
        private Color fillMarkColorSelected = Color.Blue;
        private Color segmentJumpColorUnselected = Color.Gray;
        private Color segmentJumpColorSelected = Color.Orange;
        private Color segmentMarkColorUnselected = Color.Black;
        private Color segmentMarkColorSelected = Color.OrangeRed;
        private Color transformColor = Color.OrangeRed;
        private Color leadInColor = Color.LightGreen;
        private Color leadOutColor = Color.DarkOrange;
        private bool unselectedMarkArrowsShown = false;
        private bool selectedMarkArrowsShown = false;
        private bool unselectedJumpArrowsShown = false;
        private bool selectedJumpArrowsShown = false;
        private PropertyDescriptorCollection instanceProperties = null;
        private ulong layerRef = 0;

        // system variables
        private Pen markPen = new Pen( Color.Black, -1.0f);
        private Pen markPenSelected = new Pen( Color.Black, -1.0f);
        private Pen jumpPen = new Pen( Color.Black, -1.0f);
        private Pen jumpPenSelected = new Pen( Color.Black, -1.0f);
        private Pen baselinePen = new Pen( Color.Black, -1.0f);
        private Pen ascentPen = new Pen( Color.Black, -1.0f);
        private Pen descentPen = new Pen( Color.Black, -1.0f);
        #endregion Member Variables
    }
}
