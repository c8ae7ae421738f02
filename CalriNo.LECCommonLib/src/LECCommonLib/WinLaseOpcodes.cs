namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Values 0 to 51 are contiguous and distinct from the device codes in LECOpcodes: Jump_Abs is
    /// 0 here, while JumpAbs there is 0xB000. Map between the two by name, never by casting, even
    /// though Laser_Signal_On (20) happens to equal LaserSignalOn (0x0014).
    /// </summary>
    public enum WinLaseOpcodes
    {
        Jump_Abs                        =   0,
        JumpAbs = Jump_Abs, JUMP = Jump_Abs, JumpTo = Jump_Abs,
        Laser_On                        =   1,
        DOT = Laser_On, DotAt = Laser_On,
        Long_Delay                      =   2,
        Mark_Abs                        =   3,
        WINLASE_MARK_ABS = Mark_Abs, MARK = Mark_Abs, MarkTo = Mark_Abs, LineAbs = Mark_Abs,
        Pola_Abs                        =   4,
        Polb_Abs                        =   5,
        Polc_Abs                        =   6,
        // A polyline as PolyLinePen reads and writes it: one segment, or its first, middle and last.
        DRAW_SINGLE = Mark_Abs, DRAW_FIRST = Pola_Abs, DRAW = Polb_Abs, DRAW_LAST = Polc_Abs,
        // The plotter filter's names: a pen-up move, a stroke's first, middle and last point, a stroke of one segment.
        moveto = Jump_Abs, polya = Pola_Abs, moveply = Polb_Abs, rmoveply = Polc_Abs, rpolya = Mark_Abs,
        // The MarkCEL filter's: a chain's first, middle and last mark.
        LEFT_MARK_START = Pola_Abs, LEFT_MARK_MID = Polb_Abs, LEFT_MARK_END = Polc_Abs,
        // The Illustrator/PDF filter's: a pen, a move, a single line, and a chain's first point, middle and last line.
        WLO_SETPEN = Set_Pen, WLO_MOVETO = Jump_Abs, WLO_LINETO = Mark_Abs,
        WLO_SPECIALPOINT = Pola_Abs, WLO_SPECIALLINETO = Polb_Abs, WLO_LASTLINETO = Polc_Abs,
        Set_Pen                         =   7,
        PEN = Set_Pen, SelectPen = Set_Pen, sppen = Set_Pen,
        End_List                        =   8,
        End = End_List,
        No_Op                           =   9,
        Set_Mark_Speed                  =   10,
        Write_Analog                    =   11,
        Write_Digital                   =   12,
        Begin_Character                 =   13,
        End_Character                   =   14,
        Text_Radius                     =   15,
        Text_Radius_Ascent              =   16,
        Text_Radius_Descent             =   17,
        Begin_Pixels                    =   18,
        End_Pixels                      =   19,
        Laser_Signal_On                 =   20,
        Laser_Signal_Off                =   21,
        Jump_Fire                       =   22,
        FIRE = Jump_Fire,
        Begin_Circle                    =   23,
        End_Circle                      =   24,
        Begin_Barcode_Text              =   25,
        End_Barcode_Text                =   26,
        Jump_Circle_Start               =   27,
        Jump_Circle_End                 =   28,
        Step_Motor                      =   29,
        Wait_For_IO                     =   30,
        Jump_Spiral_End                 =   31,
        Set_Laser_Power                 =   32,
        Baseline_Begin                  =   33,
        Baseline_End                    =   34,
        Ascender_Begin                  =   35,
        Ascender_End                    =   36,
        Descender_Begin                 =   37,
        Descender_End                   =   38,
        Begin_Char_Text                 =   39,
        End_Char_Text                   =   40,
        Begin_Frame                     =   41,
        End_Frame                       =   42,
        Begin_Power_Ramp                =   43,
        BeginRamp = Begin_Power_Ramp,
        Power_Inflection                =   44,
        InflectionRamp = Power_Inflection,
        End_Power_Ramp                  =   45,
        EndRamp = End_Power_Ramp,
        Begin_Lead_In                   =   46,
        BeginLeadIn = Begin_Lead_In,
        Begin_Lead_Out                  =   47,
        BeginLeadOut = Begin_Lead_Out,
        Begin_End_Lead_Out              =   48,
        BeginAndEndLeadOut = Begin_End_Lead_Out,
        Continue_Lead                   =   49,
        PenUpContinueLead = Continue_Lead,
        End_Lead_In                     =   50,
        EndLeadInPenDown = End_Lead_In,
        End_Lead_Out                    =   51,
        EndLeadOut = End_Lead_Out,
        /// <summary>
        /// The BR_ corner values start at 1000, well clear of the opcodes above, so the two groups
        /// cannot collide.
        /// </summary>
        BR_Left_Bottom                  =   1000,
        BR_Left_Top                     =   1001,
        BR_Right_Top                    =   1002,
        BR_Right_Bottom                 =   1003,
        // The bounding box drawingutils writes and reads: its corners are the ones TransformVectorList moves.
        SVG_OP_BOUNDING_BOX = BR_Left_Bottom, SVG_OP_BOUNDING_BOX_1 = BR_Left_Top, SVG_OP_BOUNDING_BOX_2 = BR_Right_Top, SVG_OP_BOUNDING_BOX_3 = BR_Right_Bottom,
        ArcTo = 1004, CURVETO = 1007, CurveTo = 1008,
        EYEMARK = 1015,
        GotoX0Y0 = 1020, ISOLATE = 1021,
        LaserPower = 1029, MOVE = 1032,
        NULL = No_Op, Null = No_Op,
        // The CorelDRAW filter's: a pen, a move, a single line, and a chain's first, middle and last line.
        OP_SELECT_PEN = Set_Pen, OP_JUMP_TO = Jump_Abs, OP_DRAW_TO = Mark_Abs,
        OP_DRAW_START = Pola_Abs, OP_DRAW_CONT = Polb_Abs, OP_CHG_END_OBJ = Polc_Abs,
        PointTo = 1047, SVG_OP_2D_OUTLINE_RECT = 1048,
        SVG_OP_ARC = 1049,
        SVG_OP_BEZIER = 1054,
        SVG_OP_CHAR_ASCENDER_BOX = 1059, SVG_OP_CHAR_BASELINE_BOX = 1060, SVG_OP_CHAR_DESCENDER_BOX = 1061, SVG_OP_CIRCLE = 1062, SVG_OP_CLOSE = 1063,
        SVG_OP_ELLIPSE = 1066, SVG_OP_NOP = 1067, SVG_OP_ORDINATES = 1068,
        SVG_OP_SYMBOL_TOP_LIST_NODE_BOUNDING_BOX = 1069, Set_Jump_Velocity = 1071, Set_Vector_Power = 1072, Set_Vector_Velocity = 1073,
        VectorAbs = 1076, VectorAbsWithRevEnd = 1077, WINLASE_END = 1078,
        WINLASE_GOTOPOS = 1079, WINLASE_IFSKIP_INPUT_OFF = 1080, WINLASE_IFSKIP_INPUT_ON = 1081, WINLASE_LAYER = 1083,
        WINLASE_OPCODE_DUAL_PEN = 1087, WINLASE_OPCODE_LSW_RECT = 1098,
        WINLASE_OPCODE_LSW_RECT_RIGHT = 1099, WINLASE_OPCODE_RECT = 1102, WINLASE_OPCODE_RECT_RIGHT = 1103,
        // The outline and display lists as objutils.GetExecuteTime and GetPolygon/GetSpiral read and write them:
        // a jump, a chain's first, middle and closing mark, a pen, then a centre followed by a polygon or spiral.
        WINLASE_JUMP = Jump_Abs, WINLASE_MARK_NOBUBBLE = Pola_Abs, WINLASE_MARK = Polb_Abs, WINLASE_MARK_LOC = Polc_Abs,
        WINLASE_PEN = Set_Pen, WINLASE_POLY_POINTS = 1112, WINLASE_POLYGON = 1111, WINLASE_SPIRAL = 1113,
        // The same lists as LECMark draws and renders them: a pen, a line that ends a vector (14BIT, Z) or goes on
        // (20BIT, 7BIT), a jump-fire shown as a dot at its target, the power ramp, a polygon's or spiral's centre.
        WINLASE_OPCODE_SELECT_PEN = Set_Pen, WINLASE_OPCODE_JUMP_TO = Jump_Abs, WINLASE_OPCODE_TARGET_REACHED = Jump_Fire,
        WINLASE_OPCODE_LINE_TO_14BIT = Mark_Abs, WINLASE_OPCODE_LINE_TO_20BIT = Pola_Abs,
        WINLASE_OPCODE_LINE_TO_7BIT = Polb_Abs, WINLASE_OPCODE_LINE_TO_Z = Polc_Abs,
        WINLASE_OPCODE_SPO = Begin_Power_Ramp, WINLASE_OPCODE_SPO_INFLECTION = Power_Inflection, WINLASE_OPCODE_SPO_END = End_Power_Ramp,
        WINLASE_OPCODE_POLYGON_CENTER = WINLASE_POLY_POINTS, WINLASE_OPCODE_POLYGON = WINLASE_POLYGON, WINLASE_OPCODE_SPIRAL = WINLASE_SPIRAL,
        // The nodes LECPolySegment edits, as RenderPolySegmentList builds them from the outline: a vector's first node
        // (the jump), then a lone line, or a first, middle and last line; a point opens and closes a vector at once.
        NOP = Jump_Abs, MOVETO = Mark_Abs, LINETO = Pola_Abs, VECTORTO = Polb_Abs, VECTORPOINTTO = Polc_Abs,
        POINT = WINLASE_OPCODE_TARGET_REACHED,
        WINLASE_SWITCHES = 1114,
        WinLaseOpcode_M = 1121, WinLaseOpcode_Z = 1122, ZCommand = 1123,
    }
}
