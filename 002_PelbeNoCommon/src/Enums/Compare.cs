namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Members are implicitly numbered from zero in the listed order, so reordering changes their
    /// values.
    /// </summary>
    public enum Compare
    {
        LessThan,
        LessThanEqual,
        Equal,
        GreaterThanEqual,
        GreaterThan,

        // Members the other parts use; numbers after those already given.
        EqualTo = 5,
        GreaterThanOrEqual = 6,
        GreaterThanOrEqualTo = 7,
        LessThanOrEqual = 8,
        LessThanOrEqualTo = 9,
    }
}
