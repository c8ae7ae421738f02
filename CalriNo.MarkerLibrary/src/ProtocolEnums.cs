using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Data types carried on the controller's session channels, used as the TransmitPacket opcode.
    /// Each value is the Opcode constant of the CalriNo.LECCommonLib reader for that data (LensConfigReader 2,
    /// ActionReader 3, JobReader 4, ControlConfigReader 5, LaserConfigReader 6, CorrTableReader 0x0D,
    /// UserConfigReader 15, PerformanceMatrixData 16, LoopJobReader 0x11).
    /// </summary>
    public enum AtType
    {
        LENS_CONFIGURATION      = 2,
        ACTION_DATA             = 3,
        JOB_DATA                = 4,
        CONTROL_CONFIGURATION   = 5,
        LASER_CONFIGURAION      = 6,
        CORRECTION_TABLE        = 0x0D,
        USER_ACCOUNTS           = 15,
        PERFORMACE_MATRIX       = 16,
        LOOP_JOB_DATA           = 0x11,
        ROUTE_DATA_TO_EGM       = 0x20,
        FILE_OPERATIONS         = 0x21
    }

    /// <summary>
    /// Fixed memory banks named by the configuration calls. Session.requestFixedData and
    /// sendFixedData read the bank as an AtType, so each bank equals the AtType of its data.
    /// </summary>
    public enum FixedMemoryBankType
    {
        FIXED_LENS_CONFIG_BANK          = (int)AtType.LENS_CONFIGURATION,
        FIXED_MANAGE_CONTROL_BANK       = (int)AtType.CONTROL_CONFIGURATION,
        FIXED_LASER_CONFIG_BANK         = (int)AtType.LASER_CONFIGURAION,
        FIXED_CONFIG_CORRECTION_TABLE   = (int)AtType.CORRECTION_TABLE,
        FIXED_MANAGE_GLOBALS            = (int)AtType.PERFORMACE_MATRIX
    }

    /// <summary>
    /// Event types raised around a configuration upload or download. The type is sent in the upper
    /// 16 bits of the event word, with EVENT_ACK_0x5040 (the application event opcode) in the lower.
    /// </summary>
    public enum ACKTypes
    {
        EVENT_TYPE_NONE                             = 0,
        EVENT_TYPE_FIXED_DATA_SETUP_BEGIN           = 1,
        EVENT_TYPE_FIXED_DATA_SETUP_END             = 2,
        EVENT_TYPE_FIXED_DATA_DOWNLOAD_BEGIN        = 3,
        EVENT_TYPE_FIXED_DATA_DOWNLOAD_END          = 4,
        EVENT_TYPE_CORRECTION_TABLE_SETUP_BEGIN     = 5,
        EVENT_TYPE_CORRECTION_TABLE_SETUP_END       = 6,
        EVENT_TYPE_CORRECTION_TABLE_DOWNLOAD_BEGIN  = 7,
        EVENT_TYPE_CORRECTION_TABLE_DOWNLOAD_END    = 8,
        EVENT_TYPE_LASER_SETUP_BEGIN                = 9,
        EVENT_TYPE_LASER_SETUP_END                  = 10,
        EVENT_TYPE_LASER_DOWNLOAD_BEGIN             = 11,
        EVENT_TYPE_LASER_DOWNLOAD_END               = 12,
        EVENT_TYPE_PERFORMANCE_MATRIX_SETUP_BEGIN   = 13,
        EVENT_TYPE_PERFORMANCE_MATRIX_SETUP_END     = 14,
        EVENT_TYPE_PERFORMANCE_MATRIX_DOWNLOAD_BEGIN= 15,
        EVENT_TYPE_PERFORMANCE_MATRIX_DOWNLOAD_END  = 16,
        EVENT_TYPE_CONFIG_SETUP_BEGIN               = 17,
        EVENT_TYPE_CONFIG_SETUP_END                 = 18,
        EVENT_TYPE_CONFIG_DOWNLOAD_BEGIN            = 19,
        EVENT_TYPE_CONFIG_DOWNLOAD_END              = 20,
        EVENT_ACK_0x5040                            = (int)LECOpcodes.ApplicationEvent
    }

    /// <summary>
    /// Message classes in the upper 16 bits of a LEC_SET_FIXED_DATA event. 9001 (0x2329) answers a
    /// RECONFIGURE abort.
    /// </summary>
    public enum ResponseMsgClasses
    {
        RESPONSE_MSG_CLASS_OUTOFRANGE_MIN       = 9000,
        RESPONSE_MSG_CLASS_RECONFIGURATION      = 9001,
        RESPONSE_MSG_CLASS_OUTOFRANGE_MAX       = 9999
    }

    /// <summary>
    /// Data types of a broadcast list look-up; the values are CalriNo.LECBroadcast's PacketType values.
    /// </summary>
    public enum BROADCAST_DATA_TYPE
    {
        DATA_TYPE_SYSINFO   = (int)StreamDataID.di_SysInfoData,
        DATA_TYPE_STATINFO  = (int)StreamDataID.di_StatInfoData
    }

    public enum ConfigType
    {
        SYSTEM_INFO = (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO
    }

    /// <summary>
    /// Opcodes of the keep-alive channel.
    /// </summary>
    public enum OpCode
    {
        ALIVE_REQUEST = (int)PayloadType.pt_Alive
    }

    /// <summary>
    /// Magic words that head a binary data block.
    /// </summary>
    public enum MAGIC
    {
        CORRECTION_TABLE = 0x0D
    }

    public enum TCPPortIndex
    {
        // The node's bridge to its COM ports, the motion axis default port.
        tcpCOMPortSpecial = 13000
    }

    /// <summary>
    /// Event keys passed to the host's applet procedure through leccbp CallEvent.
    /// </summary>
    public enum TevtKeys
    {
        TevtNotifyBroadcast         = 1,
        TevtNotifyBroadcastBusy     = 2,
        TevtConnectLEC              = 3,
        TevtConnectSuccessful       = 4,
        TevtLanCardDisconnected     = 5
    }

    public enum AppletEventOpcode
    {
        ABORT_CANCEL                            = 0x100,
        CUSTOM_PACKET_CALLBACK                  = 0x101,
        DISCARD_OEM_BROADCAST_DATA_CALLBACK     = 0x102,
        PACKET_FROM_SERVER_TIMING_CALLBACK      = 0x103,
        PACKET_FROM_SERVER_DIAGNOSTIC_CALLBACK  = 0x104,
        CMD_DECODE_FAILED_OPCODE_CALLBACK       = 0x105
    }

    /// <summary>
    /// Custom response codes; OEM_DATA to BROADCAST_MSG is the OEM range.
    /// </summary>
    public enum CustomResponse
    {
        sCUSTOM_RESPONSE_OEM_DATA                   = 1,
        sCUSTOM_RESPONSE_NOW_MARKING                = 2,
        sCUSTOM_RESPONSE_BROADCAST_MSG              = 3,
        sCUSTOM_ASYNC_RESPONSE_ENTRY                = 4,
        sCUSTOM_RESPONSE_DISCARD_OEM_BROADCAST_DATA = 5
    }

    /// <summary>
    /// Bits of AtUpdateCorrInfo.ApplyTransforms (an Int32 whose default 7 applies all three).
    /// </summary>
    public static class UpdateCorrInfoFlag
    {
        public const int APPLY_GAIN     = 1;
        public const int APPLY_OFFSET   = 2;
        public const int APPLY_ROTATION = 4;
    }

    /// <summary>
    /// Command words of the node's COM bridge; a command is a command bit ORed with object bits and
    /// sent as decimal text.
    /// </summary>
    public static class BroadcastCommands
    {
        public const int GET_SLOTS      = 0x0100;
        public const int GET_CLIENT_ID  = 0x0200;
        public const int COM_OPEN       = 0x0300;
        public const int COM_CLOSE      = 0x0400;
    }

    public static class ObjectsBroadcast
    {
        public const int OBJECT_PACKAGE = 0x01;
        public const int OBJECT_HUB     = 0x02;
        public const int OBJECT_SLOT    = 0x04;
    }
}
