namespace PelbeNo.Common.Interfaces
{
    /// <summary>
    /// NotApplicable is zero and is the default value.
    /// </summary>
    public enum RfidMode
    {
        NotApplicable,
        Entry,
        Exit,
        Undefined,
        ReadersMode,
        PlayersMode,
        None = NotApplicable,
    }
}
