// Settings of MarkerLib.NET (CalriNo.MarkerLib.NET.Properties.Settings), in the form of the
// Settings.Designer.cs the settings designer makes; the generated file is not in the tree. Written
// from the callers in both halves (CalriNo.MarkerLib.NET and the copy in 004_CalriNoMarkerLibNET):
// each property is one Settings.Default.<Name> the code reads or writes, typed as the
// code uses it, with the default the code implies where it implies one.
namespace CalriNo.MarkerLib.NET.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Holds this library's per-user options as typed properties over ApplicationSettingsBase.
        /// Each property name is also the key in the user settings store, so renaming a property
        /// makes it start again from its default, and values saved under the old name are no longer
        /// read. The single shared instance is created when the type is first used and is wrapped
        /// by Synchronized, which locks each get or set through the indexer on its own. A read
        /// followed by a write, such as incrementing a count, is still two separate locked steps
        /// and can interleave with another thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same synchronized instance on every call. Values set through it stay in
        /// memory for this process until Save is called on it. Reload or Reset replaces them for
        /// every caller at once, because all callers share this one object.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User scope means the value is kept per user and can be written back at run time. The
        /// default text is turned into a Size by its type converter using the invariant culture, so
        /// "575, 350" gives Width 575 and Height 350. The default must stay in a form that
        /// converter accepts, or it cannot be converted when first read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 350")]
        public global::System.Drawing.Size CellArrayEditorFormSize
        {
            get
            {
                // The key string must match the property name exactly. The base class builds its
                // property table from the declared properties, and the indexer throws
                // SettingsPropertyNotFoundException for a name it does not have. The cast is an
                // unbox, which works because the value has already been converted to the declared
                // type.
                return ((global::System.Drawing.Size)(this["CellArrayEditorFormSize"]));
            }
            set
            {
                // Setting through the indexer first raises SettingChanging, where a handler may
                // cancel the change, and raises PropertyChanged after the value is stored. No
                // range check happens here, so a zero or negative size is kept as given.
                this["CellArrayEditorFormSize"] = value;
            }
        }

        /// <summary>
        /// Shares the 575 by 400 default with the other collection editor sizes below. Each editor
        /// has its own key, so resizing one leaves the others as they were.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size FillPassCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["FillPassCollectionEditorSize"]));
            }
            set
            {
                this["FillPassCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size JobSelectionCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["JobSelectionCollectionEditorSize"]));
            }
            set
            {
                this["JobSelectionCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size LayerCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["LayerCollectionEditorSize"]));
            }
            set
            {
                this["LayerCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size MarkParametersCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["MarkParametersCollectionEditorSize"]));
            }
            set
            {
                this["MarkParametersCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size MotionAxisCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["MotionAxisCollectionEditorSize"]));
            }
            set
            {
                this["MotionAxisCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size OutlinePassCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["OutlinePassCollectionEditorSize"]));
            }
            set
            {
                this["OutlinePassCollectionEditorSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("575, 400")]
        public global::System.Drawing.Size ShiftCodeCollectionEditorSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["ShiftCodeCollectionEditorSize"]));
            }
            set
            {
                this["ShiftCodeCollectionEditorSize"] = value;
            }
        }

        /// <summary>
        /// Default is Width 699 and Height 502. This setting, TranslationFormLocation and
        /// TranslationFormWindowState are three separate keys, and nothing here keeps them
        /// consistent with one another.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("699, 502")]
        public global::System.Drawing.Size TranslationFormSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["TranslationFormSize"]));
            }
            set
            {
                this["TranslationFormSize"] = value;
            }
        }

        /// <summary>
        /// "0, 0" converts to X 0, Y 0. No check here ties the stored point to the bounds of any
        /// screen.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point TranslationFormLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["TranslationFormLocation"]));
            }
            set
            {
                this["TranslationFormLocation"] = value;
            }
        }

        /// <summary>
        /// Kept as a plain int rather than an enum type, so the default "0" is parsed as a number
        /// and any integer is accepted. A caller that casts it to an enum gets whatever integer was
        /// stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TranslationFormWindowState
        {
            get
            {
                return ((int)(this["TranslationFormWindowState"]));
            }
            set
            {
                this["TranslationFormWindowState"] = value;
            }
        }

        /// <summary>
        /// There is one digit-count setting per unit, with defaults CM 3, IN 4, MIL 1 and MM 3.
        /// They are independent keys, and nothing here keeps them non-negative.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int CMSignificantDigits
        {
            get
            {
                return ((int)(this["CMSignificantDigits"]));
            }
            set
            {
                this["CMSignificantDigits"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int INSignificantDigits
        {
            get
            {
                return ((int)(this["INSignificantDigits"]));
            }
            set
            {
                this["INSignificantDigits"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int MILSignificantDigits
        {
            get
            {
                return ((int)(this["MILSignificantDigits"]));
            }
            set
            {
                this["MILSignificantDigits"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MMSignificantDigits
        {
            get
            {
                return ((int)(this["MMSignificantDigits"]));
            }
            set
            {
                this["MMSignificantDigits"] = value;
            }
        }

        /// <summary>
        /// Column and row counts both default to 1 and both pitches to 0, so an untouched builder
        /// starts at one column by one row with zero pitch. The counts are not checked here, so
        /// zero or negative values are stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CellArrayBuilderColumnCount
        {
            get
            {
                return ((int)(this["CellArrayBuilderColumnCount"]));
            }
            set
            {
                this["CellArrayBuilderColumnCount"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CellArrayBuilderRowCount
        {
            get
            {
                return ((int)(this["CellArrayBuilderRowCount"]));
            }
            set
            {
                this["CellArrayBuilderRowCount"] = value;
            }
        }

        /// <summary>
        /// Doubles are converted with the invariant culture in both directions, so a stored pitch
        /// uses a period as the decimal separator whatever the user's locale is.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CellArrayBuilderColumnPitch
        {
            get
            {
                return ((double)(this["CellArrayBuilderColumnPitch"]));
            }
            set
            {
                this["CellArrayBuilderColumnPitch"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CellArrayBuilderRowPitch
        {
            get
            {
                return ((double)(this["CellArrayBuilderRowPitch"]));
            }
            set
            {
                this["CellArrayBuilderRowPitch"] = value;
            }
        }

        /// <summary>
        /// Enum defaults are converted by member name, not by number. Renaming amo_RowsFirst, or
        /// any other member named in these attributes, breaks conversion of the default. A saved
        /// name that no longer exists in the enum cannot be read back either.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("amo_RowsFirst")]
        public global::CalriNo.LECDefinitions.ArrayMarkingOrder CellArrayBuilderArrayOrder
        {
            get
            {
                return ((global::CalriNo.LECDefinitions.ArrayMarkingOrder)(this["CellArrayBuilderArrayOrder"]));
            }
            set
            {
                this["CellArrayBuilderArrayOrder"] = value;
            }
        }

        /// <summary>
        /// Also converted by member name, so amp_SingleDirection must remain a member of
        /// ArrayMarkingPath.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("amp_SingleDirection")]
        public global::CalriNo.LECDefinitions.ArrayMarkingPath CellArrayBuilderArrayPath
        {
            get
            {
                return ((global::CalriNo.LECDefinitions.ArrayMarkingPath)(this["CellArrayBuilderArrayPath"]));
            }
            set
            {
                this["CellArrayBuilderArrayPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("amsp_TopLeft")]
        public global::CalriNo.LECDefinitions.ArrayMarkingStartPosition CellArrayBuilderStartLocation
        {
            get
            {
                return ((global::CalriNo.LECDefinitions.ArrayMarkingStartPosition)(this["CellArrayBuilderStartLocation"]));
            }
            set
            {
                this["CellArrayBuilderStartLocation"] = value;
            }
        }

        /// <summary>
        /// Same enum type as PreviewModeState, but the two settings name different default members.
        /// Each default string has to exist in PreviewMode exactly as written.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JumpToDotMode")]
        public global::CalriNo.LECCommonLib.PreviewMode CellArrayBuilderCellPreviewMode
        {
            get
            {
                return ((global::CalriNo.LECCommonLib.PreviewMode)(this["CellArrayBuilderCellPreviewMode"]));
            }
            set
            {
                this["CellArrayBuilderCellPreviewMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mm")]
        public global::CalriNo.LECDefinitions.DisplayUnits CurrentUnits
        {
            get
            {
                return ((global::CalriNo.LECDefinitions.DisplayUnits)(this["CurrentUnits"]));
            }
            set
            {
                this["CurrentUnits"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MarkFieldFixedPoint
        {
            get
            {
                return ((bool)(this["MarkFieldFixedPoint"]));
            }
            set
            {
                this["MarkFieldFixedPoint"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pm_Extents")]
        public global::CalriNo.LECCommonLib.PreviewMode PreviewModeState
        {
            get
            {
                return ((global::CalriNo.LECCommonLib.PreviewMode)(this["PreviewModeState"]));
            }
            set
            {
                this["PreviewModeState"] = value;
            }
        }

        /// <summary>
        /// Stored as int, so nothing above 2147483647 can be kept, and no lower bound is enforced
        /// here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000000")]
        public int PreviewModeSpeed
        {
            get
            {
                return ((int)(this["PreviewModeSpeed"]));
            }
            set
            {
                this["PreviewModeSpeed"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProcessRepeat
        {
            get
            {
                return ((bool)(this["ProcessRepeat"]));
            }
            set
            {
                this["ProcessRepeat"] = value;
            }
        }

        /// <summary>
        /// Kept as int rather than an enum. The default 0 is parsed as a number, and no set of
        /// allowed values is enforced here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DefaultConnectionMode
        {
            get
            {
                return ((int)(this["DefaultConnectionMode"]));
            }
            set
            {
                this["DefaultConnectionMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultMarkExecutionDeviceName
        {
            get
            {
                return ((string)(this["DefaultMarkExecutionDeviceName"]));
            }
            set
            {
                this["DefaultMarkExecutionDeviceName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExclusiveDeviceName
        {
            get
            {
                return ((string)(this["ExclusiveDeviceName"]));
            }
            set
            {
                this["ExclusiveDeviceName"] = value;
            }
        }

        /// <summary>
        /// Kept as an int. Nothing here checks which bits are set or limits the value to the bits
        /// in the default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int VisibleBroadcastDeviceFlags
        {
            get
            {
                return ((int)(this["VisibleBroadcastDeviceFlags"]));
            }
            set
            {
                this["VisibleBroadcastDeviceFlags"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AllowUserDocking
        {
            get
            {
                return ((bool)(this["AllowUserDocking"]));
            }
            set
            {
                this["AllowUserDocking"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AllowUserNestedDocking
        {
            get
            {
                return ((bool)(this["AllowUserNestedDocking"]));
            }
            set
            {
                this["AllowUserNestedDocking"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AskBeforeConvertWLJFiles
        {
            get
            {
                return ((bool)(this["AskBeforeConvertWLJFiles"]));
            }
            set
            {
                this["AskBeforeConvertWLJFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AskBeforeDeleteConfigFiles
        {
            get
            {
                return ((bool)(this["AskBeforeDeleteConfigFiles"]));
            }
            set
            {
                this["AskBeforeDeleteConfigFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowArrayPreview
        {
            get
            {
                return ((bool)(this["ShowArrayPreview"]));
            }
            set
            {
                this["ShowArrayPreview"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowRadialPreview
        {
            get
            {
                return ((bool)(this["ShowRadialPreview"]));
            }
            set
            {
                this["ShowRadialPreview"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarnOnOutOfBoundsObjects
        {
            get
            {
                return ((bool)(this["WarnOnOutOfBoundsObjects"]));
            }
            set
            {
                this["WarnOnOutOfBoundsObjects"] = value;
            }
        }

        /// <summary>
        /// A double, while SuperNudge below is an int. Each is converted on its own, and nothing
        /// here ties one value to the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double NudgeOffset
        {
            get
            {
                return ((double)(this["NudgeOffset"]));
            }
            set
            {
                this["NudgeOffset"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int SuperNudge
        {
            get
            {
                return ((int)(this["SuperNudge"]));
            }
            set
            {
                this["SuperNudge"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("lo_TopLeft")]
        public global::CalriNo.LECDefinitions.LocationOrigin2D LocationOrigin
        {
            get
            {
                return ((global::CalriNo.LECDefinitions.LocationOrigin2D)(this["LocationOrigin"]));
            }
            set
            {
                this["LocationOrigin"] = value;
            }
        }

        /// <summary>
        /// ScaleX and ScaleY default to 100, while Rotate, NudgeX and NudgeY default to 0. All five
        /// are separate keys. A caller that applies them as one transform reads each in turn, and
        /// another thread can change one of them between those reads.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double ScaleXTransform
        {
            get
            {
                return ((double)(this["ScaleXTransform"]));
            }
            set
            {
                this["ScaleXTransform"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double ScaleYTransform
        {
            get
            {
                return ((double)(this["ScaleYTransform"]));
            }
            set
            {
                this["ScaleYTransform"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double RotateTransform
        {
            get
            {
                return ((double)(this["RotateTransform"]));
            }
            set
            {
                this["RotateTransform"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NudgeXTransform
        {
            get
            {
                return ((double)(this["NudgeXTransform"]));
            }
            set
            {
                this["NudgeXTransform"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NudgeYTransform
        {
            get
            {
                return ((double)(this["NudgeYTransform"]));
            }
            set
            {
                this["NudgeYTransform"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JobContainerShowColors
        {
            get
            {
                return ((bool)(this["JobContainerShowColors"]));
            }
            set
            {
                this["JobContainerShowColors"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JobContainerShowDirection
        {
            get
            {
                return ((bool)(this["JobContainerShowDirection"]));
            }
            set
            {
                this["JobContainerShowDirection"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JobContainerShowJumps
        {
            get
            {
                return ((bool)(this["JobContainerShowJumps"]));
            }
            set
            {
                this["JobContainerShowJumps"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool JobContainerShowPreview
        {
            get
            {
                return ((bool)(this["JobContainerShowPreview"]));
            }
            set
            {
                this["JobContainerShowPreview"] = value;
            }
        }

        /// <summary>
        /// Kept as int, with no range enforced here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ModelViewerDeflectionSystemView
        {
            get
            {
                return ((int)(this["ModelViewerDeflectionSystemView"]));
            }
            set
            {
                this["ModelViewerDeflectionSystemView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ModelViewerShowWS
        {
            get
            {
                return ((bool)(this["ModelViewerShowWS"]));
            }
            set
            {
                this["ModelViewerShowWS"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ModelViewerShowWPBoundingBox
        {
            get
            {
                return ((bool)(this["ModelViewerShowWPBoundingBox"]));
            }
            set
            {
                this["ModelViewerShowWPBoundingBox"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ModelViewerShowWPCoordinateSystem
        {
            get
            {
                return ((bool)(this["ModelViewerShowWPCoordinateSystem"]));
            }
            set
            {
                this["ModelViewerShowWPCoordinateSystem"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ModelViewerShowCustomCoordinateSystem
        {
            get
            {
                return ((bool)(this["ModelViewerShowCustomCoordinateSystem"]));
            }
            set
            {
                this["ModelViewerShowCustomCoordinateSystem"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ModelViewerShow2DPattern
        {
            get
            {
                return ((bool)(this["ModelViewerShow2DPattern"]));
            }
            set
            {
                this["ModelViewerShow2DPattern"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportGraphicShrinkImage
        {
            get
            {
                return ((bool)(this["ImportGraphicShrinkImage"]));
            }
            set
            {
                this["ImportGraphicShrinkImage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ImportGraphicCenterImage
        {
            get
            {
                return ((bool)(this["ImportGraphicCenterImage"]));
            }
            set
            {
                this["ImportGraphicCenterImage"] = value;
            }
        }

        /// <summary>
        /// CurveFlattening, CloseOpenPolylines and Scaling are ints rather than enums, so any
        /// integer is stored and returned as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImportGraphicCurveFlattening
        {
            get
            {
                return ((int)(this["ImportGraphicCurveFlattening"]));
            }
            set
            {
                this["ImportGraphicCurveFlattening"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportGraphicDeleteDuplicate
        {
            get
            {
                return ((bool)(this["ImportGraphicDeleteDuplicate"]));
            }
            set
            {
                this["ImportGraphicDeleteDuplicate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportGraphicRebuildPolylines
        {
            get
            {
                return ((bool)(this["ImportGraphicRebuildPolylines"]));
            }
            set
            {
                this["ImportGraphicRebuildPolylines"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImportGraphicCloseOpenPolylines
        {
            get
            {
                return ((int)(this["ImportGraphicCloseOpenPolylines"]));
            }
            set
            {
                this["ImportGraphicCloseOpenPolylines"] = value;
            }
        }

        /// <summary>
        /// The closing tolerance is kept as text, not as a number. Nothing here parses or checks
        /// it, so turning it into a value is left to whoever reads it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ImportGraphicClosingTolerance
        {
            get
            {
                return ((string)(this["ImportGraphicClosingTolerance"]));
            }
            set
            {
                this["ImportGraphicClosingTolerance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImportGraphicScaling
        {
            get
            {
                return ((int)(this["ImportGraphicScaling"]));
            }
            set
            {
                this["ImportGraphicScaling"] = value;
            }
        }

        /// <summary>
        /// Kept as int, with no range enforced here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CorrTableInitialFilter
        {
            get
            {
                return ((int)(this["CorrTableInitialFilter"]));
            }
            set
            {
                this["CorrTableInitialFilter"] = value;
            }
        }

        /// <summary>
        /// Every directory setting from here down is its own key. Nothing here checks that a stored
        /// path still exists or is a directory, so each one is returned exactly as it was last
        /// saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConfigLibraryManagerExportDir
        {
            get
            {
                return ((string)(this["ConfigLibraryManagerExportDir"]));
            }
            set
            {
                this["ConfigLibraryManagerExportDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConfigLibraryManagerImportDir
        {
            get
            {
                return ((string)(this["ConfigLibraryManagerImportDir"]));
            }
            set
            {
                this["ConfigLibraryManagerImportDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CorrTableInitialDirectory
        {
            get
            {
                return ((string)(this["CorrTableInitialDirectory"]));
            }
            set
            {
                this["CorrTableInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeviceConfiguratorSaveLogDirectory
        {
            get
            {
                return ((string)(this["DeviceConfiguratorSaveLogDirectory"]));
            }
            set
            {
                this["DeviceConfiguratorSaveLogDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FontLibraryExportInitialDirectory
        {
            get
            {
                return ((string)(this["FontLibraryExportInitialDirectory"]));
            }
            set
            {
                this["FontLibraryExportInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FontLibraryImportInitialDirectory
        {
            get
            {
                return ((string)(this["FontLibraryImportInitialDirectory"]));
            }
            set
            {
                this["FontLibraryImportInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenseFileImportDir
        {
            get
            {
                return ((string)(this["LicenseFileImportDir"]));
            }
            set
            {
                this["LicenseFileImportDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MergeFileImportDirectory
        {
            get
            {
                return ((string)(this["MergeFileImportDirectory"]));
            }
            set
            {
                this["MergeFileImportDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MissingFileImportDirectory
        {
            get
            {
                return ((string)(this["MissingFileImportDirectory"]));
            }
            set
            {
                this["MissingFileImportDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ModelViewerSaveFileInitialDirectory
        {
            get
            {
                return ((string)(this["ModelViewerSaveFileInitialDirectory"]));
            }
            set
            {
                this["ModelViewerSaveFileInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputLogInitialDirectory
        {
            get
            {
                return ((string)(this["OutputLogInitialDirectory"]));
            }
            set
            {
                this["OutputLogInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProfileLibraryExportInitialDirectory
        {
            get
            {
                return ((string)(this["ProfileLibraryExportInitialDirectory"]));
            }
            set
            {
                this["ProfileLibraryExportInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProfileLibraryImportInitialDirectory
        {
            get
            {
                return ((string)(this["ProfileLibraryImportInitialDirectory"]));
            }
            set
            {
                this["ProfileLibraryImportInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SurfaceContourInitialDirectory
        {
            get
            {
                return ((string)(this["SurfaceContourInitialDirectory"]));
            }
            set
            {
                this["SurfaceContourInitialDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TranslationManagerImportDirectory
        {
            get
            {
                return ((string)(this["TranslationManagerImportDirectory"]));
            }
            set
            {
                this["TranslationManagerImportDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TranslationManagerSaveDirectory
        {
            get
            {
                return ((string)(this["TranslationManagerSaveDirectory"]));
            }
            set
            {
                this["TranslationManagerSaveDirectory"] = value;
            }
        }
    }
}
