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
        Laser_On                        =   1,
        Long_Delay                      =   2,
        Mark_Abs                        =   3,
        Pola_Abs                        =   4,
        Polb_Abs                        =   5,
        Polc_Abs                        =   6,
        Set_Pen                         =   7,
        End_List                        =   8,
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
        Power_Inflection                =   44,
        End_Power_Ramp                  =   45,
        Begin_Lead_In                   =   46,
        Begin_Lead_Out                  =   47,
        Begin_End_Lead_Out              =   48,
        Continue_Lead                   =   49,
        End_Lead_In                     =   50,
        End_Lead_Out                    =   51,
        /// <summary>
        /// The BR_ corner values start at 1000, well clear of the opcodes above, so the two groups
        /// cannot collide.
        /// </summary>
        BR_Left_Bottom                  =   1000,
        BR_Left_Top                     =   1001,
        BR_Right_Top                    =   1002,
        BR_Right_Bottom                 =   1003
    }
}
