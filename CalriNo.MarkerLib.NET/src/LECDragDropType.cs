namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Drag drop event types.
    /// </summary>
    public enum LECDragDropType
    {
        /// <summary>
        /// EventNone is 0, the default value of an unset field.
        /// </summary>
        EventNone = 0,
        AddFiles,
        CopyFilesBetweenDevices
    }
}
