/*
 * Public enum of option kinds, implicitly numbered 0 through 8 in declaration order.
 */
namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Options types.
    /// </summary>
    public enum LECOptionsType
    {
        /// <summary>
        /// Default holds 0, the value that any unset field of this type has.
        /// </summary>
        Default,
        DeviceDetection,
        DeviceDefaultConnection,
        DefaultDeflectionSystem,
        DefaultLaser,
        DefaultMotionSystem,
        UICulture,
        DockPermissions,
        ObjPreviewFlags
    }
}
