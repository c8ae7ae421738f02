namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Maximum bytes per command.
    /// </summary>
    public enum CharStringLength
    {
        /// <summary>
        /// Maximum number of bytes allowed for all non-object specific commands.
        /// </summary>
        sl_MAX_CHAR_STRING                  = 256,

        /// <summary>
        /// Maximum number of bytes allowed for object creation commands.
        /// </summary>
        sl_MAX_OBJECT_CHAR_STRING           = 3000,

        /// <summary>
        /// Maximum number of bytes allowed for any command.
        /// </summary>
        sl_MAX_CHAR_COMMAND_BUFFER          = 3100,

        /// <summary>
        /// The command buffer limit of 3100 exceeds the object string limit of 3000 by 100 bytes,
        /// so an object string at its maximum still fits within one command buffer.
        /// </summary>
        sl_MAX_FLOAT_STREAM_BUFFER          = 1000
    }
}
