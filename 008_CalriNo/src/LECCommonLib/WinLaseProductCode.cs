namespace CalriNo.LECCommonLib
{
    public enum WinLaseProductCode
    {
        /// <summary>
        /// Values are not contiguous: 5 to 55, 57 and 60 to 100 are unassigned. The license codes
        /// from 101 to 110 form a separate block.
        /// </summary>
        WL_Undefined                        =   0,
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
        WL_License_ObreRen_Advanced       =  110
    }
}
