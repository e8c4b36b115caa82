namespace EMCAdapter.Base.Enums
{
    /// <summary>
    /// Status of a medical record; Absent is the default when none is given.
    /// </summary>
    public enum RecordStatus
    {
        Absent,
        Preliminary,
        Final
    }
}
