namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Defines the type of trigger being used to initiate device actions.
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Represents a half-trigger mechanism.
        /// </summary>
        HalfTrigger = 1,

        /// <summary>
        /// Represents a grip mechanism.
        /// </summary>
        Grip = 2,

        // Members the other parts use; numbers after those already given.
        FoldingSkirt = 3,
        Glove = 4,
        Half = HalfTrigger,
    }
}
