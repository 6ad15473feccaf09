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

        /// <summary>
        /// A new hallway reader starts reading in inventory (readers) mode.
        /// </summary>
        Inventory = ReadersMode,
    }
}
