namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Event result types.
    /// </summary>
    public enum LECEventResult
    {
        /// <summary>
        /// er_OK is 0, so a default or unset result counts as OK.
        /// </summary>
        er_OK = 0,
        er_Cancel
    }
}
