namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// No values are given explicitly, so CyclePercent is zero and inserting a member renumbers
    /// every member after it.
    /// </summary>
    public enum MarkerType
    {
        // Where the beam is relative to the Cycle.
        CyclePercent,
        // Where the beam is relative to the Object.
        ObjectPercent
    }
}
