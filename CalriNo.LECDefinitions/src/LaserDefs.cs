/*
 * Declares named integer codes in plain enums, several of them bit-flag sets, with no executable
 * logic. Many members are aliases that reuse an earlier member's value, so one number can carry
 * several names. Most enums rely on implicit numbering, where each member without an initializer
 * gets the previous member's value plus one. Adding, removing or reordering a member therefore
 * shifts every implicit value after it.
 */
using System;

namespace CalriNo.LECDefinitions
{
    /// <summary>
    /// The la_ members are numbered implicitly from la_Start = 0 up to la_ForceEvent = 29. An alias
    /// line does not advance the count, so la_Move is 1 and la_Size is 3. The explicit block then
    /// starts at ACT_ACTIVE = 30. Inserting a new la_ member before la_ForceEvent would push
    /// la_ForceEvent to 30, giving it the same value as ACT_ACTIVE.
    /// </summary>
    public enum UndoRedoState
    {
        la_Start,
        None = la_Start, ACT_NOTHING = la_Start,
        la_Move,
        URS_Position = la_Move, ACT_MOVEOBJECT = la_Move,
        /// <summary>
        /// This member still takes the value 2. Removing it would renumber la_Size and every later
        /// implicit member down by one.
        /// </summary>
        la_Move_Duplicate, // Internal, don't use
        DuplicateAndTransform = la_Move_Duplicate, TransformAndCopy = la_Move_Duplicate,
        la_Size,
        ACT_RESIZEOBJECT = la_Size,
        la_Size_Duplicate, // Internal, don't use
        DuplicateAndTransformSize = la_Size_Duplicate, TransformSizeAndCopy = la_Size_Duplicate,
        la_Scale,
        la_Scale_Duplicate, // Internal, don't use
        la_ScaleRadius,
        la_ScaleRadius_Duplicate,// Internal, don't use
        la_Rotate,
        RotationChange = la_Rotate, ACT_ROTATEOBJECT = la_Rotate,
        la_Rotate_Duplicate,// Internal, don't use
        la_Stretch,
        ACT_STRETCHOBJECT = la_Stretch,
        la_Delete,
        URS_Deletion = la_Delete, Delete = la_Delete,
        la_Paste,
        Paste = la_Paste,
        la_PasteProfile,
        PasteSpecial = la_PasteProfile,
        la_NodeEdit,
        EditNodesMove = la_NodeEdit, URS_Nodes = la_NodeEdit,
        la_ObjectCreate,
        Add = la_ObjectCreate, URS_Addition = la_ObjectCreate,
        la_JobPropertyChange,
        la_ObjectPropertyChange,
        URS_ObjectPropertyChanged = la_ObjectPropertyChange,
        la_ObjectIndexChange,
        la_ObjectCombine,
        la_ObjectBreakApart,
        URS_BreakApart = la_ObjectBreakApart,
        la_ObjectConvertToPolyline,
        URS_ConvertToPolylines = la_ObjectConvertToPolyline,
        la_ObjectGroup,
        Group = la_ObjectGroup, URS_Group = la_ObjectGroup,
        la_ObjectUngroup,
        URS_Ungroup = la_ObjectUngroup, Ungroup = la_ObjectUngroup,
        la_ModelTransform,
        URS_ModelViewMatrix = la_ModelTransform,
        la_Zoom,
        ZoomWindow = la_Zoom,
        la_Pan,
        Pan = la_Pan,
        la_SaveDefaults,
        la_ForceEvent,
        /// <summary>
        /// From here on, values are explicit and leave gaps. For example, 41 lies between Cut = 40
        /// and Done = 42, and 64 lies between MultipleObjectMove = 63 and Normal = 65.
        /// </summary>
        ACT_ACTIVE = 30, ACT_APPLYFORMATTING = 31, ACT_EDITOBJECT = 32,
        Changed = 38, CommitState = 39,
        Cut = 40, Done = 42, DuplicateAndTransformStep10 = 43, DuplicateAndTransformStep2 = 44,
        DuplicateAndTransformStep5 = 45, EditNodesNoMove = 46, EditTemplateEditState = 47, EditTemplateLoadState = 48, EditTemplateRenameState = 49,
        EditTemplateToolbarClear = 50, EditTemplateToolbarIncrementAllGraphic = 51, EditTemplateToolbarIncrementAllString = 52, EditTemplateToolbarSetToAllGraphic = 53, EditTemplateToolbarSetToAllString = 54,
        EditTemplateToolbarSwitchToAllStringSelector = 55, Empty = 56, JobChanged = 57, JobLaserChange = 58, JobMotionChange = 59,
        JobNameMacroChange = 60, LockObject = 61, MoveObjectVertexNode = 62, MultipleObjectMove = 63,
        Normal = 65, STATE_OBJ_PROP_SET = 66, SingleObjectMove = 67, TransformAndCopyStep10 = 68, TransformAndCopyStep2 = 69,
        TransformAndCopyStep5 = 70, URS_AllButMarkable = 71, URS_Boolean = 72, URS_Copy = 73, URS_LensProjectionModel = 74,
        URS_Margins = 75, URS_Transformation = 76, WeldObjectStart = 77,
    };

    /// <summary>
    /// Port values are not contiguous. Inputs 1 to 4 use 0x01 to 0x04, and input 5 onward restarts
    /// at 0x10. uPortUserIn5 is therefore 16, not 5, so a port value cannot be computed by adding
    /// an offset to its ordinal.
    /// </summary>
    public enum UserInputPort
    {
        uPortStartMark      = 0x0,
        uPortUserIn1        = 0x01,
        uPortUserIn2        = 0x02,
        uPortUserIn3        = 0x03,
        uPortUserIn4        = 0x04,
        uPortUserIn5        = 0x10,
        uPortUserIn6        = 0x11,
        uPortUserIn7        = 0x12,
        uPortUserIn8        = 0x13,
        uPortUserIn9        = 0x14,
        uPortUserIn10       = 0x15,
        uPortUserIn11       = 0x16,
        uPortUserIn12       = 0x17,
        uPortUserIn13       = 0x18,
        uPortUserIn14       = 0x19,
        uPortUserIn15       = 0x1A,
        uPortUserIn16       = 0x1B,
        uPortUserIn17       = 0x1C,
        uPortUserIn18       = 0x1D,
        uPortUserIn19       = 0x1E,
        uPortUserIn20       = 0x1F,
        INPUT_PORT_CB_INCREMENT = 32,
        UIPort_Gate = 54, UIPort_Input = 55, UIPort_Port0 = 56,
        UIPort_xSync = 57, UIPort_ySync = 58,
    };

    /// <summary>
    /// Each ui_BitN member is 1 shifted left by N minus 1, so ui_Bit20 is 0x80000. Values combine
    /// with bitwise OR, and (ui_Bit1 | ui_Bit3) is 5. There is no zero member, so an empty word
    /// formats as "0" rather than as a name.
    /// </summary>
    [Flags]
    public enum UserInputWord
    {
        ui_Bit1             = 0x00000001,
        ui_Bit2             = 0x00000002,
        ui_Bit3             = 0x00000004,
        ui_Bit4             = 0x00000008,
        ui_Bit5             = 0x00000010,
        ui_Bit6             = 0x00000020,
        ui_Bit7             = 0x00000040,
        ui_Bit8             = 0x00000080,
        ui_Bit9             = 0x00000100,
        ui_Bit10            = 0x00000200,
        ui_Bit11            = 0x00000400,
        ui_Bit12            = 0x00000800,
        ui_Bit13            = 0x00001000,
        ui_Bit14            = 0x00002000,
        ui_Bit15            = 0x00004000,
        ui_Bit16            = 0x00008000,
        ui_Bit17            = 0x00010000,
        ui_Bit18            = 0x00020000,
        ui_Bit19            = 0x00040000,
        ui_Bit20            = 0x00080000,
    };

    /// <summary>
    /// This enum uses the same split layout as the input ports: outputs 1 to 4 map to 0x01 to 0x04,
    /// and outputs 5 to 20 map to 0x10 to 0x1F. Because no member is 0, default(UserOutputPort) is
    /// not a named port.
    /// </summary>
    public enum UserOutputPort
    {
        uPortUserOut1        = 0x01,
        uPortUserOut2        = 0x02,
        uPortUserOut3        = 0x03,
        uPortUserOut4        = 0x04,
        uPortUserOut5        = 0x10,
        uPortUserOut6        = 0x11,
        uPortUserOut7        = 0x12,
        uPortUserOut8        = 0x13,
        uPortUserOut9        = 0x14,
        uPortUserOut10       = 0x15,
        uPortUserOut11       = 0x16,
        uPortUserOut12       = 0x17,
        uPortUserOut13       = 0x18,
        uPortUserOut14       = 0x19,
        uPortUserOut15       = 0x1A,
        uPortUserOut16       = 0x1B,
        uPortUserOut17       = 0x1C,
        uPortUserOut18       = 0x1D,
        uPortUserOut19       = 0x1E,
        uPortUserOut20       = 0x1F,
    };

    /// <summary>
    /// Output bits follow the same one-bit-per-member rule as the input word. For example, (uo_Bit2
    /// | uo_Bit4) is 0x0A.
    /// </summary>
    [Flags]
    public enum UserOutputWord
    {
        uo_Bit1              = 0x00000001,
        uo_Bit2              = 0x00000002,
        uo_Bit3              = 0x00000004,
        uo_Bit4              = 0x00000008,
        uo_Bit5              = 0x00000010,
        uo_Bit6              = 0x00000020,
        uo_Bit7              = 0x00000040,
        uo_Bit8              = 0x00000080,
        uo_Bit9              = 0x00000100,
        uo_Bit10             = 0x00000200,
        uo_Bit11             = 0x00000400,
        uo_Bit12             = 0x00000800,
        uo_Bit13             = 0x00001000,
        uo_Bit14             = 0x00002000,
        uo_Bit15             = 0x00004000,
        uo_Bit16             = 0x00008000,
        uo_Bit17             = 0x00010000,
        uo_Bit18             = 0x00020000,
        uo_Bit19             = 0x00040000,
        uo_Bit20             = 0x00080000,
    };

    /// <summary>
    /// The first three members are implicitly 0, 1 and 2, and MINIMIZE_JUMP is set explicitly to 3,
    /// continuing the sequence without a gap.
    /// </summary>
    public enum VectorPathOptimize
    {
        vpo_None,
        vpo_Vectors,
        vpo_Pens,
        MINIMIZE_JUMP = 3,
    };

    public enum VectorProjectionMode
    {
        vpm_ZProjection,
        vpm_PolarWrapping,
        vpm_CylindricalProjection,
    };

    /// <summary>
    /// The four names on each alias line are interchangeable. vtOutlineGenFill through vtLeadOut
    /// are implicitly 2 to 5, and the explicit values resume at 6, skip 7, and continue at 8 and 12
    /// to 15.
    /// </summary>
    public enum VectorlistType
    {
        vtOutline,
        Outline = vtOutline, VLT_DISPLAY = vtOutline, Preview = vtOutline,
        vtFill,
        Fill = vtFill, VLT_VECTOR = vtFill, Marking = vtFill,
        vtOutlineGenFill,
        vtFrame,
        vtLeadIn,
        vtLeadOut,
        LeadInOutPoints = 6, Points = 8,
        laserFillParameterPrintln = 12, laserFrameParameterPrintln = 13, laser_Parameter_Println = 14, laser_display_parameter_Println = 15,
    };

    /// <summary>
    /// Bit flags for Visible Broadcast devices  - used with GetVisibleBroadcastDevices
    /// </summary>
    [Flags]
    public enum VisibleBroadcastDevices
    {
        /// <summary>
        /// Because DeviceNone is 0, the test (value &amp; DeviceNone) never detects it, and
        /// HasFlag(DeviceNone) returns true for every value. An empty set must be tested with value
        /// == DeviceNone. A value with both Ethernet and USB set is 3.
        /// </summary>
        DeviceNone  = 0,
        DeviceEthernet  = 0x1,
        DeviceUSB   = 0x2,
        DevicePCIe  = 0x4,
    }

    /// <summary>
    /// Numbering is explicit, with 1 to 8 followed by a jump to 16 and 17. Undefined = 0 is what
    /// default(WinLasePens) produces.
    /// </summary>
    public enum WinLasePens
    {
        Undefined = 0,
        Black = 1,
        Blue = 2,
        Red = 3,
        Green = 4,
        Magenta = 5,
        Yellow = 6,
        Cyan = 7,
        Brown = 8,
        GRAY_1 = 16, Mustard = 17,
    };


    /// <summary>
    /// Members 0 to 5 are implicit, and the explicit values from 6 to 12 continue without gaps.
    /// wp_Disabled is the default value 0.
    /// </summary>
    public enum WobblePattern
    {
        wp_Disabled,
        wp_Sine,
        wp_Circle,
        wp_Infinity,
        wp_Figure8,
        wp_Crescent,
        AlternateCutting = 6, AlternateJumpCutting = 7, BackAndForth = 8, DisplacedBackAndForth = 9, DisplacedBackAndForthJumpCutting = 10,
        OneWay = 11,
        TripleSineWidth = 12,
    };

    /// <summary>
    /// Numbering starts at 1, so default(XYTableMotionSequence) is 0, which matches no member.
    /// xyt_YFirst is 2 and xyt_Simultaneous is 3 by implicit numbering, and the explicit members
    /// continue at 4 to 6.
    /// </summary>
    public enum XYTableMotionSequence
    {
        xyt_XFirst = 1,
        xyt_YFirst,
        xyt_Simultaneous,
        PerpAndHatchSimultaneous = 4, PerpToHatch = 5, PerpToHatchSubContourParallel = 6,
    };

}
