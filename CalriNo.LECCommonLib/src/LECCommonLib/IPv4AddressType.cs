/*
 * Says which IPv4 setting a value is: address, subnet or gateway.
 */
namespace CalriNo.LECCommonLib
{
    public enum IPv4AddressType
    {
        Address                             =   0,
        Subnet                              =   1,
        Gateway                             =   2
    }
}
