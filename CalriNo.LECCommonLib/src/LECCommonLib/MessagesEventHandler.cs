/*
 * Callback signature that takes one flag to turn messages on or off.
 */
namespace CalriNo.LECCommonLib
{
    public delegate void MessagesEventHandler(bool pbEnable);
}
