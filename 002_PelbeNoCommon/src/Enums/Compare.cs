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
        GreaterThan
    }
}
