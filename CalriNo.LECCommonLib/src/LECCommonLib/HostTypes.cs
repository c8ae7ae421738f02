namespace CalriNo.LECCommonLib
{
    // Continues the numbering convention from the CAN host type numbering.
    public enum HostTypes
    {
        /// <summary>
        /// Zero is HostPendant, so an unset host type selects the pendant, not HostNone (18).
        /// Retired entries keep their numbers so the other numbering stays aligned, and a new host
        /// type takes 19.
        /// </summary>
        HostPendant                         =   0,
        HostLANStream                       =   1,   // No longer used.
        HostGUI                             =   2,
        HostBluetooth                       =   3,   // No longer used.
        HostLAN1                            =   4,
        HostLAN2                            =   5,   // No longer used? (2008-02-28), backwards compatibility requires a host for both highspeed, lowspeed, and lanstream.
        HostCOM1                            =   6,   // Hps.
        HostCOM2                            =   7,   // Hps.
        HostCOM3                            =   8,
        HostCOM4                            =   9,   // No longer used, go over SLAVECAN composed packets.
        HostLocalIO                         =  10,
        HostMotion                          =  11,
        HostPC                              =  12,
        HostWebSocket                       =  13,
        SyslogServer                        =  14,   // This is the Host type that allows LAN1 or LAN2 to be used for Syslog events.  IP of Syslog server stored in LAN1SyslogServerIP and LAN2SyslogServerIP in WinLase.ini.
        HostScriptFile                      =  15,
        HostEtherNetIP                      =  16,
        HOST_ETHERNET_IP = HostEtherNetIP,
        HostProfinet                        =  17,
        HOST_PROFINET = HostProfinet,
        HostNone                            =  18, // Host type to disable COM port.
        Client = 19, HOST_DISABLED = 20, eHostFactoryEssential = 22, eHostFactoryIO = 23,
        eHostScriboss = 24,
    }
}
