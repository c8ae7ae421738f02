/*
 * Holds a raster image object for a marking job: raw pixel bytes, the image's source size and
 * resolution, and the settings that decide how it is scanned, thresholded and drawn. Many settings
 * depend on LECLibrary.ProductCode, so for some products getters and setters quietly force
 * Not_Used, External or the job profile's pitch, and ManageBrowsableProps shows or hides the
 * matching property grid entries. Pixel bytes arrive through SetPixels or PropertyFromBytes, and
 * PropertiesToBytes writes the thirteen user settings back, a count that NumProperties must match.
 * DrawList turns the stored bytes into a Bitmap stretched over the bounding rectangle and clears
 * the bitmap invalid flags that InvertPixels and CornerColor set. GetExecuteTime passes the same
 * pixel data and sizes to objutils to total delay, jump and mark estimates over every outline
 * pass.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.MarkerLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Class for a .NET Bitmap object.
	/// </summary>
	[DefaultProperty("ObjectName")]
    public sealed class LECBitmap : LECGraphic
    {
        #region | DIMS, etc. |

        /// <summary>
        /// Raw pixel bytes laid out at originalBitmapSize; null means there is nothing to draw, so
        /// DrawList returns early.
        /// </summary>
        private byte[] pixelData;
        /// <summary>
        /// Pitch the image was first created with. Only PropertyFromBytes writes it, because the
        /// property has no setter.
        /// </summary>
        private float originalPitch = 30;
        /// <summary>
        /// Source resolutions. They are loaded from saved bytes and shown in the grid, but they do
        /// not feed OutputDpi or OutputBitmapSize.
        /// </summary>
        private int originalXDpi = 96;
        private int originalYDpi = 96;
        /// <summary>
        /// Width and height of pixelData in pixels. SetPixels and PropertyFromBytes set it, and
        /// DrawList and GetExecuteTime read it.
        /// </summary>
        private Size originalBitmapSize = new Size(0, 0);
        /// <summary>
        /// Backing fields for the product-gated properties. For some products these hold Not_Used
        /// or External no matter what value was assigned.
        /// </summary>
        private RasterMode rasterScanMode;
        private BitmapPixelMode pixelMode;
        /// <summary>
        /// Full_Depth is the default, and while it is in force ManageBrowsableProps hides
        /// Threshold.
        /// </summary>
        private BitmapPixelDepth pixelDepth = BitmapPixelDepth.Full_Depth;
        private bool invertPixels;
        private int cornerColor;
        /// <summary>
        /// Grey level in the range 0 to 255. The setter silently drops any value outside that
        /// range, so 128 stays until a valid value is assigned.
        /// </summary>
        private int threshold = 128;
        /// <summary>
        /// One stored pitch that serves both HorizontalPitch and VerticalPitch, because both
        /// setters write this field and VerticalPitch reads HorizontalPitch.
        /// </summary>
        private float horizontalPitch = 30F;
        /// <summary>
        /// Waffle settings. Each has its own range check in its setter, and ManageBrowsableProps
        /// always hides them.
        /// </summary>
        private double partRadius = 1;
        private bool resetIndexer;
        private int indexerSpeed = 1000;
        private int indexerDelay;
        private int indexerHome;
        /// <summary>
        /// Scratch value that the OutputBitmapSize getter overwrites on every read. Its initial
        /// zero size is never returned as is.
        /// </summary>
        private Size outputBitmapSize = new Size(0, 0);
        #endregion

        #region | Construction, Cloned Objects |

        /// <summary>
        /// Constructor sets up this object and associates it with a LECJob/
        /// </summary>
        /// <param name="owner">
        /// The LECJob to associate this object with.
        /// </param>
        public LECBitmap(LECJob owner) : base(owner) { }

        /// <summary>
        /// Returns the name of this LEC object type.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeName()
        {
            // Localized string 926, the same id used in this class's property category attributes.
            return LocStr.GetLocStr(926);
        }

        [Browsable(false)]
        /// <summary>
        /// Return the Gui imagelist key name for this object.
        /// </summary>
        public override string ImageKey
        {
            // Fixed key, the same for every bitmap object.
            get { return "bitmapimage"; }
        }

        /// <summary>
        /// The user-specified object name.
        /// </summary>
        [GlobalizedCategory("CAT1,926")]
        public override string ObjectName
        {
            // Stores into the base class name field. There is no validation, so null or empty
            // names are accepted.
            set { this.objName = value; }
            get { return this.objName; }
        }

        /// <summary>
        /// The original file name.
        /// </summary>
        [GlobalizedCategory("CAT1,926")]
        public override string SourceFileName
        {
            // Stores into the base class source file field without validation.
            set { this.sourceFileName = value; }
            get { return this.sourceFileName; }
        }

        /// <summary>
        /// The pixel data.
        /// </summary>
        [Browsable(false)]
        internal byte[] PixelData
        {
            get
            {
                // Returns the stored array itself, not a copy, so changes by the caller change
                // this object's pixels.
                return pixelData;
            }
            set
            {
                // Replaces the array reference only. originalBitmapSize is not updated, so callers
                // must keep the two consistent. SetPixels does this.
                pixelData = value;
            }
        }

        /// <summary>
        ///  The original vertical pitch.
        /// </summary>
        [GlobalizedCategory("CAT1,926")]
        [Browsable(true), ReadOnly(false)]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [DisplayName("3879"), Description("3879")]
        public float OriginalPitch
        {
            get
            {
                // Read-only in code. Its value comes only from the field default or a loaded
                // "OriginalPitch" record.
                return originalPitch;
            }
        }
        /// <summary>
        /// The original x dpi.
        /// </summary>
        [DisplayName("3859")]
        [Browsable(true), ReadOnly(false)]
        [GlobalizedCategory("CAT1,926")]
        [Description("3859")]
        public int OriginalXDpi
        {
            get
            {
                // Read-only, filled only from a saved "OriginalXDpi" record or left at the 96
                // default.
                return originalXDpi;
            }
        }
        /// <summary>
        /// The original y dpi.
        /// </summary>
        [Browsable(false)]
        public int OriginalYDpi
        {
            get
            {
                // Hidden from the grid, and like the x dpi it is set only from saved bytes.
                return originalYDpi;
            }
        }
        /// <summary>
        /// The original bitmap size in pixels.
        /// </summary>		
        [Browsable(false)]
        internal Size OriginalBitmapSize
        {
            get
            {
                // Internal access for the wizard and loader paths. Setting it does not resize or
                // check pixelData.
                return originalBitmapSize;
            }
            set
            {
                originalBitmapSize = value;
            }
        }
        /// <summary>
        /// The original bitmap size in a string display format.
        /// </summary>
        [Description("3860")]
        [Browsable(true), ReadOnly(false)]
        [DisplayName("3860")]
        [GlobalizedCategory("CAT1,926")]
        public string OriginalSize
        {
            get
            {
                // Formats width then height, so a 640 by 480 source shows as "640 x 480", and an
                // empty object shows "0 x 0".
                return Convert.ToString(originalBitmapSize.Width) + " x " + Convert.ToString(originalBitmapSize.Height);
            }
        }
        /// <summary>
        /// Dots per inch for this bitmap.
        /// </summary>
        [Description("3872")]
        [Browsable(true), ReadOnly(false)]
        [DisplayName("3872")]
        [GlobalizedCategory("CAT1,926")]
        public int OutputDpi
        {
            get
            {
                // 25400 is the number of micrometres in an inch, so the pitch is treated as
                // micrometres per dot and the result is rounded to the nearest whole dot. For
                // example, pitch 30 gives 846.67 + 0.5, which truncates to 847. Because
                // HorizontalPitch is at least 1, the divisor is never zero.
                return (int)(25400d / this.HorizontalPitch + 0.5);
            }
        }

        /// <summary>
        /// The output bitmap size in pixels.
        /// </summary>
        [Browsable(false)]
        internal Size OutputBitmapSize
        {
            get
            {
                // Both axes are divided by the horizontal pitch, and the result is truncated
                // toward zero. For example, an ObjectSize of 3000 by 1500 at pitch 30 gives 100 by
                // 50, and 3029 still gives 100. On Ethernet_SPI the divisor is the job profile's
                // PixelPitch.
                outputBitmapSize.Width = (int)(this.ObjectSize.Width / this.HorizontalPitch);
                outputBitmapSize.Height = (int)(this.ObjectSize.Height / this.HorizontalPitch);

                // Returns a Size value, so callers get a snapshot. Each read recomputes it from
                // the current ObjectSize and pitch.
                return outputBitmapSize;
            }
        }
        /// <summary>
        /// The output bitmap size in a displayable format.
        /// </summary>
        [Description("3861")]
        [Browsable(true), ReadOnly(false)]
        [GlobalizedCategory("CAT1,926")]
        [DisplayName("3861")]
        public string OutputSize
        {
            get
            {
                Size size = OutputBitmapSize;
                // Width comes from the local snapshot and height from a second read of
                // OutputBitmapSize. Both reads give the same numbers because nothing changes
                // between them.
                return Convert.ToString(size.Width) + " x " + Convert.ToString(OutputBitmapSize.Height);
            }
        }
        /// <summary>
        /// The user notes for this object.
        /// </summary>
        [GlobalizedCategory("CAT1,926")]
        public override string Notes
        {
            // Stores into the base class notes field without validation.
            set { this.objNotes = value; }
            get { return this.objNotes; }
        }
        /// <summary>
        /// The default raster scan mode.
        /// </summary>
        [GlobalizedCategory("CAT2,4234")]
        [Description("3845")]
        [Browsable(true), ReadOnly(false)]
        [DisplayName("3845")]
        [TypeConverter(typeof(RasterModeConverter))]
        public RasterMode RasterScanMode
        {
            get
            {
                // On the listed products raster scanning does not apply, so the getter reports
                // Not_Used whatever the field holds. On all others it returns the stored mode.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.Ethernet_SPI:
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        return RasterMode.Not_Used;
                    default:
                        return rasterScanMode;
                }
            }
            set
            {
                // Same product list as the getter. On those products the field is overwritten with
                // Not_Used and the assigned value is discarded, so a later product change would
                // not bring back the earlier mode.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.Ethernet_SPI:
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        rasterScanMode = RasterMode.Not_Used;
                        break;
                    default:
                        rasterScanMode = value;
                        break;
                }
            }
        }
        /// <summary>
        /// The default pixel mode.
        /// </summary>
        [GlobalizedCategory("CAT2,4234")]
        [Description("3840")]
        [Browsable(true), ReadOnly(false)]
        [TypeConverter(typeof(BitmapPixelModeConverter))]
        [DisplayName("3840")]
        public BitmapPixelMode PixelMode
        {
            get
            {
                // Ethernet_SPI always reports External, and the analog and Non_LaserStar family
                // and Ethernet_ALC report Not_Used. Only other products expose the stored mode.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.Ethernet_SPI:
                        return BitmapPixelMode.External;
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        return BitmapPixelMode.Not_Used;
                    default:
                        return pixelMode;
                }
            }
            set
            {
                // Mirrors the getter: the forced products store their fixed mode and ignore the
                // assigned value, and other products store it unchanged.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.Ethernet_SPI:
                        pixelMode = BitmapPixelMode.External;
                        break;
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        pixelMode = BitmapPixelMode.Not_Used;
                        break;
                    default:
                        pixelMode = value;
                        break;
                }
            }
        }
        /// <summary>
        /// The default pixel depth.
        /// </summary>
        [TypeConverter(typeof(BitmapPixelDepthConverter))]
        [GlobalizedCategory("CAT2,4234")]
        [DisplayName("3869")]
        [Description("3869")]
        [Browsable(true), ReadOnly(false)]
        public BitmapPixelDepth PixelDepth
        {
            get
            {
                // Ethernet_SPI is not in this list, so unlike RasterScanMode and PixelMode its
                // depth stays user-selectable.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        return BitmapPixelDepth.Not_Used;
                    default:
                        return pixelDepth;
                }
            }
            set
            {
                // On the listed products the stored depth becomes Not_Used. ManageBrowsableProps
                // also hides the property for them.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.ANALOG_MOPA:
                    case WinLaseProductCode.ANALOG_SHORTPULSE:
                    case WinLaseProductCode.ANALOG_Q_S_YAG:
                    case WinLaseProductCode.Non_LaserStar:
                    case WinLaseProductCode.Non_LaserStar_Serial:
                    case WinLaseProductCode.Ethernet_ALC:
                        pixelDepth = BitmapPixelDepth.Not_Used;
                        break;
                    default:
                        pixelDepth = value;
                        break;
                }
            }
        }
        /// <summary>
        /// The default threshold value.
        /// </summary>
        [GlobalizedCategory("CAT2,4234")]
        [ReadOnly(false)]
        [DisplayName("2464")]
        [Description("2464")]
        [Browsable(true)]
        public int Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                // Values outside the 0 to 255 range are ignored without an error, so a loaded or
                // copied value of 300 leaves the previous threshold in place.
                if (value < 0 || value > 255)
                {
                    return;
                }
                threshold = value;
            }
        }
        /// <summary>
        /// Take the complement of the pixels.
        /// </summary>
        [DisplayName("459")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategory("CAT2,4234")]
        [Description("459")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool InvertPixels
        {
            set
            {
                // Flags the bitmap as needing regeneration. DrawList clears the flag after its
                // next draw.
                this.invertPixels = value;
                // The flag is set even when the value does not change.
                InvalidFlags |= ObjInvalidFlags.bitmapInvalid;
            }
            get
            {
                return this.invertPixels;
            }
        }
        /// <summary>
        /// The color of the corner bit boxes.
        /// </summary>
        [DisplayName("1552")]
        [GlobalizedCategory("CAT2,4234")]
        [ReadOnly(false)]
        [Description("1552")]
        [Browsable(true)]
        public int CornerColor
        {
            set
            {
                // Out-of-range values return before the flag is set, so an invalid assignment
                // neither changes the color nor marks the bitmap dirty.
                if (value < 0 || value > 255)
                {
                    return;
                }
                this.cornerColor = value;
                // A successful change marks the bitmap invalid so the next DrawList clears it
                // again.
                InvalidFlags |= ObjInvalidFlags.bitmapInvalid;
            }
            get
            {
                return this.cornerColor;
            }
        }
        /// <summary>
        /// The default horizontal pitch.
        /// </summary>
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [GlobalizedCategory("CAT2,4234")]
        [DisplayName("3839")]
        [Description("3839")]
        [Browsable(true)]
        public float HorizontalPitch
        {
            set
            {
                // On Ethernet_SPI the pitch comes from the job's polygon profile, so assignments
                // are ignored there.
                if (LECLibrary.ProductCode == WinLaseProductCode.Ethernet_SPI)
                {
                    return;
                }

                // Accepts 1 to 10000 inclusive. Anything else, including 0, which would make
                // OutputDpi and OutputBitmapSize divide by zero, is dropped without an error.
                if (value < 1 || value > 10000)
                {
                    return;
                }
                this.horizontalPitch = value;
            }
            get
            {
                if (LECLibrary.ProductCode == WinLaseProductCode.Ethernet_SPI)
                {
                    // Reads ParentJob.PolygonProfile on every call for this product, so the job
                    // and profile must be set before any size or DPI is computed.
                    return (float)this.ParentJob.PolygonProfile.PixelPitch;
                }
                else
                {
                    return this.horizontalPitch;
                }
            }
        }
        /// <summary>
        /// The default vertical pitch.
        /// </summary>
        [TypeConverter(typeof(FloatDimensionConverter))]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT2,4234")]
        [DisplayName("3838")]
        [Description("3838")]
        [Browsable(true)]
        public float VerticalPitch
        {
            set
            {
                // Same product gate and range check as HorizontalPitch.
                if (LECLibrary.ProductCode == WinLaseProductCode.Ethernet_SPI)
                {
                    return;
                }

                if (value < 1 || value > 10000)
                {
                    return;
                }
                // Writes the shared horizontalPitch field, so setting either pitch changes both
                // reported values.
                this.horizontalPitch = value;
            }
            get
            {
                // Always mirrors HorizontalPitch, including the Ethernet_SPI profile pitch.
                return HorizontalPitch;
            }
        }
        /// <summary>
        /// If the bitmap object is a waffle, the part radius of each bitmap.
        /// </summary>
        [ReadOnly(false)]
        [GlobalizedCategory("CAT4,926")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("1590")]
        [Description("1590")]
        [Browsable(true)]
        public double PartRadius
        {
            set
            {
                // Accepts 0.1 to 10000. Values outside that range are discarded and the previous
                // radius stays.
                if (value < .1 || value > 10000)
                {
                    return;
                }
                this.partRadius = value;
            }
            get
            {
                return this.partRadius;
            }
        }
        /// <summary>
        /// If the bitmap object is a waffle, whether or not to reset the indexer between parts.
        /// </summary>
        [DisplayName("4064")]
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategory("CAT4,926")]
        [Description("4064")]
        [Browsable(true)]
        public bool ResetIndexer
        {
            set
            {
                // No validation. This and the other waffle settings are saved and copied but
                // always hidden in the grid.
                this.resetIndexer = value;
            }
            get
            {
                return this.resetIndexer;
            }
        }
        /// <summary>
        /// If the bitmap object is a waffle, the indexer move speed between parts.
        /// </summary>
        [Description("1480")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT4,926")]
        [DisplayName("1480")]
        [Browsable(true)]
        public int IndexerSpeed
        {
            set
            {
                // Accepts 1 to 10000, so a speed of 0 is rejected and the 1000 default or the
                // previous value stays.
                if (value < 1 || value > 10000)
                {
                    return;
                }
                this.indexerSpeed = value;
            }
            get
            {
                return this.indexerSpeed;
            }
        }
        /// <summary>
        /// If the bitmap object is a waffle,  the delay between indexer moves.
        /// </summary>
        [GlobalizedCategory("CAT4,926")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3084")]
        [Description("3084")]
        public int IndexerDelay
        {
            set
            {
                // Accepts 0 to 655000 inclusive. Negative delays are ignored.
                if (value < 0 || value > 655000)
                {
                    return;
                }
                this.indexerDelay = value;
            }
            get
            {
                return this.indexerDelay;
            }
        }
        /// <summary>
        /// If the bitmap object is a waffle, the amount to overshoot the home position.
        /// </summary>
        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategory("CAT4,926")]
        [DisplayName("1482")]
        [Description("1482")]
        public int IndexerHome
        {
            set
            {
                // Bounded to the signed 16-bit range, -32768 to 32767. Values outside it are
                // dropped without an error.
                if (value < -32768 || value > 32767)
                {
                    return;
                }
                this.indexerHome = value;
            }
            get
            {
                return this.indexerHome;
            }
        }
        #endregion

        #region | Object internals |

        /// <summary>
        /// Adds one for each record PropertiesToBytes writes in this class, thirteen in all, before
        /// passing the running count to the base. Adding or removing a saved property here without
        /// changing the other method would make the count wrong.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            return base.NumProperties(ACount);
        }

        // get bytes
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
            ref LECCommonLib.LECPropertyHeader propRecord)
        {
            // Matches record names one at a time. The names must match those written by
            // PropertiesToBytes, where part radius is stored as "BitmapPartRadius", not
            // "PartRadius".
            if (propRecord.propertyName.Equals("PixelData"))
            {
                // A zero-size pixel record leaves any existing pixelData untouched instead of
                // clearing it.
                if (propRecord.size > 0)
                {
                    int numBytes = propRecord.size;
                    pixelData = new byte[numBytes];
                    // Copies size bytes starting at dataOffset into a new array. BlockCopy throws
                    // if the record runs past the end of byteArray.
                    System.Buffer.BlockCopy(byteArray, propRecord.dataOffset, pixelData, 0, propRecord.size);
                }
            }
            else if (propRecord.propertyName.Equals("OriginalHeight"))
            {
                // The original size, DPI and pitch are written straight to fields, skipping any
                // setter logic.
                originalBitmapSize.Height = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("OriginalWidth"))
            {
                originalBitmapSize.Width = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("OriginalXDpi"))
            {
                originalXDpi = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("OriginalYDpi"))
            {
                originalYDpi = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("OriginalPitch"))
            {
                originalPitch = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("HorizontalPitch"))
            {
                // Pitch, modes, depth, colors and waffle values go through their property setters,
                // so range checks and product gating apply on load. A saved pitch of 0 is ignored,
                // and on Ethernet_SPI the saved pitch is discarded.
                HorizontalPitch = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("VerticalPitch"))
            {
                // Writes the same stored pitch as the previous record. Because VerticalPitch is
                // written first, the HorizontalPitch record read after it decides the final value.
                VerticalPitch = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("RasterScanMode"))
            {
                // Raw integers are cast to the enum without a range check before the product-gated
                // setter runs.
                RasterScanMode = (RasterMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PixelMode"))
            {
                PixelMode = (BitmapPixelMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PixelDepth"))
            {
                PixelDepth = (BitmapPixelDepth)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("InvertPixels"))
            {
                InvertPixels = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("CornerColor"))
            {
                CornerColor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Threshold"))
            {
                Threshold = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("BitmapPartRadius"))
            {
                PartRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ResetIndexer"))
            {
                ResetIndexer = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IndexerSpeed"))
            {
                IndexerSpeed = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IndexerDelay"))
            {
                IndexerDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IndexerHome"))
            {
                IndexerHome = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else
            {
                // Names not handled here go to the base class, which also provides the return
                // value for them.
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
            }
            // Every handled record reports OK, even when a setter quietly rejected the value.
            return LECResponse.RESPONSE_OK;
        }


        // put bytes
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            // Each block below serializes one value with BitConverter in the platform's byte order
            // and lets objutils append a header and its data while advancing the jump table, data
            // offsets and count through the ref arguments.
            byte[] propertyBytes = null;
            // The vertical pitch record is written before the horizontal one. On load both set the
            // same field.
            propertyBytes = System.BitConverter.GetBytes(this.VerticalPitch);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "VerticalPitch", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.HorizontalPitch);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "HorizontalPitch", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // Enums are saved as their int values, read through the getters, so the product-forced
            // modes are what gets written.
            propertyBytes = System.BitConverter.GetBytes((int)this.RasterScanMode);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "RasterScanMode", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);
            
            // The pixel mode is saved through its getter as well.
            propertyBytes = System.BitConverter.GetBytes((int)this.PixelMode);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "PixelMode", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes((int)this.PixelDepth);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "PixelDepth", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // Booleans are serialized by BitConverter as one byte and read back with ToBoolean.
            propertyBytes = System.BitConverter.GetBytes(this.InvertPixels);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "InvertPixels", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.CornerColor);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "CornerColor", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.Threshold);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "Threshold", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // Saved under "BitmapPartRadius", matching the name PropertyFromBytes looks for.
            propertyBytes = System.BitConverter.GetBytes(this.PartRadius);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "BitmapPartRadius", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.ResetIndexer);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "ResetIndexer", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.IndexerSpeed);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "IndexerSpeed", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            propertyBytes = System.BitConverter.GetBytes(this.IndexerDelay);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "IndexerDelay", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // Pixel data, original size, DPI and original pitch are not written in this method,
            // though PropertyFromBytes accepts them.
            propertyBytes = System.BitConverter.GetBytes(this.IndexerHome);
            objutils.GetPropertyHeaders(ref byteArray, "",
                "IndexerHome", ref propertyBytes, 0, ref jumpTableStart,
                ref propertiesStart, ref numProperties);

            // The base class appends its own records after these and returns the result.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart,
                ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// Rebuilds the grid's display names and visibility for this instance each time it is
        /// called. Base handling runs last, after the bitmap-specific choices.
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Appends the current DPI or unit suffix to each localized label, so labels follow the
            // library's display settings.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalXDpi", LocStr.GetLocStr(3859) +
                LECLibrary.DisplayDPIString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalPitch", LocStr.GetLocStr(3879) +
                LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            // Size labels take localized string 2595 in parentheses as a suffix instead of a unit
            // string.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalSize", LocStr.GetLocStr(3860) +
                " ( " + LocStr.GetLocStr(2595) + " )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HorizontalPitch", LocStr.GetLocStr(3839) +
                LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("VerticalPitch", LocStr.GetLocStr(3838) +
                LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutputSize", LocStr.GetLocStr(3861) +
                " ( " + LocStr.GetLocStr(2595) + " )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutputDpi", LocStr.GetLocStr(3872) +
                LECLibrary.DisplayDPIString, ref this.instanceProperties);

            // Visibility per product follows the same gating as the property getters. Settings
            // those products force to Not_Used are hidden, and HorizontalPitch is visible except
            // on Ethernet_SPI, where it comes from the profile.
            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.ANALOG_MOPA:
                case WinLaseProductCode.ANALOG_SHORTPULSE:
                case WinLaseProductCode.ANALOG_Q_S_YAG:
                case WinLaseProductCode.Non_LaserStar:
                case WinLaseProductCode.Non_LaserStar_Serial:
                case WinLaseProductCode.Ethernet_ALC:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref this.instanceProperties);
                    break;
                case WinLaseProductCode.Ethernet_SPI:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", true, ref this.instanceProperties);
                    // Threshold is offered only when the depth is not Full_Depth. For example,
                    // switching depth to another value and refreshing the grid shows it.
                    if (this.PixelDepth == BitmapPixelDepth.Full_Depth)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", false, ref this.instanceProperties);
                    }
                    else
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", true, ref this.instanceProperties);
                    }
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref this.instanceProperties);
                    break;
                default:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", true, ref this.instanceProperties);
                    // In the default product case, raster mode is visible only when the library
                    // has extended raster mode enabled.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", LECLibrary.Instance.ExtendedRasterModeEnabled, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", true, ref this.instanceProperties);
                    if (this.PixelDepth == BitmapPixelDepth.Full_Depth)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", false, ref this.instanceProperties);
                    }
                    else
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", true, ref this.instanceProperties);
                    }
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", true, ref this.instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref this.instanceProperties);
                    break;
            }

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InvertPixels", true, ref this.instanceProperties);
            // CornerColor is offered only when the rotation is not exactly 0, 90, 180 or 270. For
            // example, a rotation of 45 shows it, and 90 hides it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CornerColor", (this.ObjectRotation != 0 && this.ObjectRotation != 90 && this.ObjectRotation != 180 && this.ObjectRotation != 270)
                , ref this.instanceProperties);

            // The waffle settings are hidden for every product, although they remain serializable
            // and copyable.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetIndexer", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerSpeed", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerDelay", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerHome", false, ref this.instanceProperties);

            // clean up
            if (this.IsDefault)
            {
                // On the default template object the original and output information has no image
                // behind it, so those entries are hidden after the product choices above.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalSize", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalXDpi", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", false, ref this.instanceProperties);
            }
            base.ManageBrowsableProps(e);
        }

        #endregion

        #region | Copy/Clone |

        // LECGraphics overrides:
        internal override void GetType(ref NativeObjID objType)
        {
            // Reports the native object kind used for this class.
            objType = NativeObjID.Bitmap;
        }

        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Creates an empty bitmap in the given job. No settings or pixels are carried over.
            return (new LECBitmap(parentJob));
        }

        public override LECBase CloneAsDefault()
        {
            // The clone joins this object's parent job and receives settings only, not pixels,
            // through CopyAsDefault.
            LECBase newObj = new LECBitmap(this.ParentJob);

            newObj.CopyAsDefault(this);
            return (newObj);
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // A source that is not a bitmap is ignored entirely, and the base copy is skipped as
            // well.
            LECBitmap newobj = obj as LECBitmap;
            if (newobj == null)
            {
                return;
            }

            // Copies through setters, so range checks and product gating apply again. Pixel data
            // and original size and DPI are not copied.
            this.HorizontalPitch = newobj.HorizontalPitch;
            // Writes the same stored pitch again with the value the source reports, which on other
            // products equals the horizontal pitch.
            this.VerticalPitch = newobj.VerticalPitch;
            this.RasterScanMode = newobj.RasterScanMode;
            this.PixelMode = newobj.PixelMode;
            this.PixelDepth = newobj.PixelDepth;
            this.InvertPixels = newobj.InvertPixels;
            this.CornerColor = newobj.CornerColor;
            this.Threshold = newobj.Threshold;
            this.PartRadius = newobj.PartRadius;
            this.ResetIndexer = newobj.ResetIndexer;
            this.IndexerSpeed = newobj.IndexerSpeed;
            this.IndexerDelay = newobj.IndexerDelay;
            this.IndexerHome = newobj.IndexerHome;

            // Base properties are copied after the bitmap settings.
            base.CopyAsDefault(obj);
        }
        #endregion

        #region | API for managing the object when constructed from Wizard |

        internal override void SetPixels(ref byte[] pixelList, Size arraySize)
        {
            // A null list clears the pixels and returns without changing originalBitmapSize or the
            // bounding rectangle.
            if (pixelList == null)
            {
                this.PixelData = null;
                return;
            }

            // Keeps the caller's array by reference. arraySize must describe its layout because
            // drawing and timing use it as the image dimensions.
            this.PixelData = pixelList;
            this.originalBitmapSize = arraySize;
            // The bounding rectangle comes from the outline list, not from arraySize, so the
            // outline must already be set when this runs.
            this.boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
        }

        internal override void GetExecuteTime()
        {
            // Per-pass temporaries that objutils fills through ref parameters before each pass's
            // values are scaled and added to the object totals.
            double tDelayTime = 0d;
            double tJumpTime = 0d;
            double tMarkTime = 0d;
            int tDelayCount = 0;
            int tJumpCount = 0;
            int tMarkCount = 0;

            // Totals are cleared first so repeated calls do not accumulate. When there are no
            // passes or MarkOutline is off, the estimate stays at zero.
            delayTime = 0d;
            jumpTime = 0d;
            markTime = 0d;

            this.delayCount = 0;
            this.jumpCount = 0;
            this.markCount = 0;

            if (outlinePassCollection.Count > 0 && this.MarkOutline)
            {
                foreach (OutlinePass thisParam in this.outlinePassCollection)
                {
                    // Both the source size and the output size, derived from ObjectSize and pitch,
                    // are passed in with each pass's marking parameters.
                    objutils.GetExecuteTime(this.RasterScanMode, this.PixelMode, this.PixelData,
                                            this.OriginalBitmapSize.Height, this.OriginalBitmapSize.Width, this.OutputBitmapSize.Height,
                                            this.OutputBitmapSize.Width, this.HorizontalPitch, thisParam.MarkingParameters,
                            ref tDelayTime, ref tDelayCount, ref tJumpTime, ref tJumpCount, ref tMarkTime, ref tMarkCount);

                    // Each pass counts once per repetition. For example, a pass reporting 100
                    // marks with 3 repetitions adds 300 to MarkCount.
                    this.DelayCount += tDelayCount * thisParam.Repetitions;
                    this.JumpCount += tJumpCount * thisParam.Repetitions;
                    this.MarkCount += tMarkCount * thisParam.Repetitions;
                    delayTime += tDelayTime * thisParam.Repetitions;
                    jumpTime += tJumpTime * thisParam.Repetitions;
                    markTime += tMarkTime * thisParam.Repetitions;
                }
            }
        }
        #endregion

        #region | Advanced Manipulation |

        internal override LECMark.ShowSizeMode GetSizeMode()
        {
            // Bitmaps always report the Size show mode.
            return LECMark.ShowSizeMode.Size;
        }


        internal override bool CanShowLockAspectRatio()
        {
            // Lock aspect ratio is offered only on Ethernet_SPI. All other products return false.
            if (LECLibrary.ProductCode == WinLaseProductCode.Ethernet_SPI)
            {
                return true;
            }
            return false;
        }

        internal override void TransformObjectOutline(ref LECCommonLib.WLMatrix transformMat)
        {
            // A null matrix leaves both the outline and the bounding rectangle unchanged.
            if (transformMat == null)
            {
                return;
            }

            // Transforms the outline vectors in place, then recomputes the bounding rectangle so
            // it matches the moved outline.
            lecmath.TransformVectorList(transformMat, this.OutlineList);

            this.boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
        }
        #endregion

        #region | Drawing |
        internal override void DrawList(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle,
            VectorlistType listType, float[] listToDraw, LECJob.SpecialDrawing drawMode)
        {
            // With no pixels nothing is drawn, and the invalid flags are left set.
            if (pixelData == null)
                return;

            ImageAttributes imageAttributes = new ImageAttributes();
            // The color matrix depends on the drawing mode, so the same pixels are tinted
            // differently for special drawing states.
            imageAttributes.SetColorMatrix(objutils.GetColorMatrix(drawMode));
            // Half pixel offset is applied to the shared Graphics and stays in effect for later
            // drawing on it.
            memGraphics.g.PixelOffsetMode = PixelOffsetMode.Half;
            // Builds a fresh Bitmap from the stored bytes at the original size on every draw. It
            // is disposed right after drawing.
            Bitmap newBitmap = objutils.SetPixelData(this.pixelData, this.originalBitmapSize, drawMode);

            // Cloned so the rectangle chosen here cannot change the object's own bounding
            // rectangle.
            BoundingRectF drawRect = this.BoundingRectangle.Clone();
            // Array cells draw into drawingBoundingRect instead of the object's own bounds.
            if (drawMode == LECJob.SpecialDrawing.ArrayCell)
            {
                drawRect = drawingBoundingRect.Clone();
            }
            
            // The whole source bitmap is stretched into the integer-truncated destination
            // rectangle, whose y coordinate is the rectangle's Bottom value.
            memGraphics.g.DrawImage(newBitmap,
                new Rectangle((int)drawRect.Left,
                    (int)drawRect.Bottom,
                    (int)drawRect.Width,
                    (int)drawRect.Height),
                0,
                0,
                newBitmap.Width,
                newBitmap.Height,
                GraphicsUnit.Pixel,
                imageAttributes);
            newBitmap.Dispose();

            // reset invalid flags
            InvalidFlags &= ~ObjInvalidFlags.bitmapInvalid;
            // Both the content and size invalid flags are cleared after a successful draw,
            // including the flag set by InvertPixels and CornerColor.
            InvalidFlags &= ~ObjInvalidFlags.bitmapSizeInvalid;
        }
        #endregion
    }
}
