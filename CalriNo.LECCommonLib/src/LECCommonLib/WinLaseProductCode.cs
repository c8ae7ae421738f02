/*
 * Assigns a fixed number to each WinLase product and license kind. The low codes run from 1 to 4,
 * the HASP codes from 56 to 59 and the license codes from 101 to 110, and named products follow
 * from 111 to 254. Zero and its three aliases mean no product, so a default or unset value never
 * matches a license.
 */
namespace CalriNo.LECCommonLib
{
    public enum WinLaseProductCode
    {
        /// <summary>
        /// Values are not contiguous: 5 to 55, 57 and 60 to 100 are unassigned. The license codes
        /// from 101 to 110 form a separate block.
        /// </summary>
        WL_Undefined                        =   0,
        /// <summary>
        /// None, NOPRODUCT and Unlicensed all equal WL_Undefined, so they test equal to one
        /// another. ToString on zero may return any of the four names, so compare the value rather
        /// than the text.
        /// </summary>
        None = WL_Undefined, NOPRODUCT = WL_Undefined, Unlicensed = WL_Undefined,
        WL_License_Demo                     =   1,
        WL_License_Lite                     =   2,
        WL_License_Standard                 =   3,
        WL_License_3D                       =   4,
        WL_HASP_Standard                    =  56,
        WL_HASP_SaveOnly                    =  58,
        WL_HASP_COMOnly                     =  59,
        WL_License_EVRARIA_SC1                  =  101,
        WL_License_LLC_Polygon              =  102,
        WL_License_EVRARIA_SC1_Standard         =  103,
        WL_License_EVRARIA_SC1_Remote_Automation=  104,
        WL_License_FENVILIN_Welder             =  105,
        WL_License_OEM_Tester               =  106,
        WL_License_CM_Tester                =  107,
        // ObreRen licenses independent from EVRARIA sc1. Must check WinLase.ini file and license to enable ObreRen and Fieldbus functionality.
        WL_License_ObreRen_Basic          =  108,
        WL_License_ObreRen_Standard       =  109,
        WL_License_ObreRen_Advanced       =  110,
        /// <summary>
        /// From here each value is one more than the last, with names sorted capitals before lower
        /// case. 170, 174 and 212 are unassigned, and wlplus425 (254) is the highest. Putting a
        /// name in its sorted place would break the ascending run, so a new product goes last with
        /// 255.
        /// </summary>
        AGS_PRODUCT_CODE = 111, AMMPRODUCT = 112, ANALOG_MOPA = 113, ANALOG_Q_S_YAG = 114, ANALOG_SHORTPULSE = 115,
        Accelerator = 116, Belvevo = 117, BuilderCE = 118, BuilderLE = 119, CL12W = 120,
        /// <summary>
        /// These codes do not alias the license block. EVRARIA (125) and EVRARIA_PRODUCT_CODE (127)
        /// differ from each other and from WL_License_EVRARIA_SC1 (101), and OBRERENSTDPRODUCT
        /// (177) is not WL_License_ObreRen_Standard (109).
        /// </summary>
        Compact = 121, DPSS = 122, EBL2 = 123, EC500 = 124, EVRARIA = 125,
        EVRARIA_CO2 = 126, EVRARIA_PRODUCT_CODE = 127, EVRARIA_RF = 128, EVRARIA_UV = 129, Electrophoresis_100 = 130,
        Electrophoresis_200 = 131, Electrophoresis_300 = 132, Ethernet_ALC = 133, Ethernet_SPI = 134, FOBA = 135,
        FOBA_Multi = 136, FiberView_250 = 137, FiberView_300 = 138, FlexM6200 = 139, FlexM6700 = 140,
        FlexM6Starter = 141, General = 142, HPGLPLotter = 143, IPGGLSPRODUCT = 144, IPGINDEXERPRODUCT = 145,
        IPGLITEPRODUCT = 146, IPGSTDPRODUCT = 147, LITEPRODUCT = 148, LMM_FPGA = 149, LS100 = 150,
        LS500 = 151, LSM = 152, LW1500 = 153, LW500 = 154, LW500DOB = 155,
        M2_MOPA = 156, MS8020_MOPA = 157, MS8030_MOPA = 158, Mark3DP = 159, MarkExpert = 160,
        MarkLight = 161, MarkMentor = 162, MarkWorks_3D = 163, MarkWorks_FTheta = 164, MarkWorks_Projection = 165,
        Marker500 = 166, MarkingHead = 167, MarkingHead_MOPA = 168, Max_Scan = 169,
        NWT_FL_DPSS_Series = 171, Non_LaserStar = 172, Non_LaserStar_Serial = 173, OBRERENADVPRODUCT = 175,
        OBRERENPRODUCT = 176, OBRERENSTDPRODUCT = 177, OCX_API_Demo = 178, Oscillator = 179, PCMARKPRODUCT = 180,
        PC_INSTAMARK2_GALIL_XY2 = 181, PC_INSTAMARK2_GALIL_XY4 = 182, PC_INSTAMARK2_GALIL_XYZ3 = 183, PC_INSTAMARK2_NI_XY2 = 184, PC_INSTAMARK2_NI_XY4 = 185,
        PC_INSTAMARK2_NI_XYZ3 = 186, PM6200 = 187, PM6700 = 188, PMStarter = 189, Polygon = 190,
        SC1 = 191, SC1Series = 192, SC2 = 193, SC2Series = 194, SOLOPRODUCT = 195,
        STDPRODUCT = 196, Simulator = 197, Standalone_Mark3DP_Angled_Engraver = 198, Standalone_Mark3DP_Engraver = 199, Standalone_Mark3DP_F_Engraver = 200,
        Standalone_Mark3DP_FfD_Engraver = 201, Standalone_Mark3DP_FfD_F_Engraver = 202, Standalone_Mark3DP_G_Engraver = 203, Standalone_Mark3DP_Normal_Engraver = 204, Standalone_Mark3DP_Perfectionist_Engraver = 205,
        Standalone_glalo_F_G_Angled_Engraver = 206, Standalone_glalo_F_G_Normal_Engraver = 207, Standalone_glalo_F_G_Perfectionist_Engraver = 208, Super_Scan_5 = 209, TESTERPRODUCT = 210,
        THREEDPRODUCT = 211, WINLASE_AXIAL = 213, WINLASE_FTHETA = 214, WINLASE_FTHETA_LITE = 215,
        WINLASE_FTHETA_LITE95 = 216, WINLASE_GALVO = 217, WINLASE_GALVO_POORE = 218, WINLASE_X4 = 219, WLC_BASE = 220,
        WLC_CIRCLE = 221, WLC_ML32 = 222, WLC_ML32C = 223, WLC_ML32SM = 224, WLC_SM = 225,
        WinLase = 226, WinLase12 = 227, WinLase27 = 228, WinLase50 = 229, WinLase500 = 230,
        WinLase510 = 231, WinLase56 = 232, WinLase57 = 233, WinLase59 = 234, WinLase6 = 235,
        WinLase60 = 236, WinLaseDM = 237, WinLaseDMX = 238, WinLaseX100 = 239, WinLaseX200 = 240,
        /// <summary>
        /// WinLase_FTheta (244), WinLase_F_Theta (245) and WINLASE_FTHETA (214) differ only in case
        /// or underscores, yet they are three distinct values, so names must match exactly.
        /// </summary>
        WinLaseXP = 241, WinLase_3D = 242, WinLase_Evolution = 243, WinLase_FTheta = 244, WinLase_F_Theta = 245,
        WinLase_GV = 246, WinLase_Lite = 247, WinLase_Projection = 248, WinLase_Radial = 249, YODark = 250,
        ZA_2 = 251, wlplus15 = 252, wlplus25 = 253, wlplus425 = 254,
    }
}
