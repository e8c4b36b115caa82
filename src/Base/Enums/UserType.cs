namespace EMCAdapter.Base.Enums
{
    /// <summary>
    /// Kind of account; the values start at one so that an omitted type is rejected.
    /// </summary>
    public enum UserType
    {
        Patient = 1,
        Doctor = 2
    }
}
