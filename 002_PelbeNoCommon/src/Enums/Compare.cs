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

        // Other spellings the callers use; a converter accepts both inclusive spellings, so those
        // two are members of their own.
        LessThanOrEqual = 5,
        GreaterThanOrEqual = 6,
        Less = LessThan,
        LessOrEqual = LessThanEqual,
        LessThanOrEqualTo = LessThanEqual,
        EqualTo = Equal,
        GreaterOrEqual = GreaterThanEqual,
        GreaterThanOrEqualTo = GreaterThanEqual,
        Greater = GreaterThan,
    }
}
