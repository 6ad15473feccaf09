/*
 * Names five ordered comparisons numbered 0 to 4; the other names are aliases, so LessOrEqual,
 * LessThanOrEqual and LessThanOrEqualTo all equal LessThanEqual (1).
 */
namespace PelbeNo.Common.Enums
{
    public enum Compare
    {
        LessThan,
        LessThanEqual,
        Equal,
        GreaterThanEqual,
        GreaterThan,

        // Other names the callers use for the members above.
        Less = LessThan,
        LessOrEqual = LessThanEqual,
        LessThanOrEqual = LessThanEqual,
        LessThanOrEqualTo = LessThanEqual,
        EqualTo = Equal,
        GreaterOrEqual = GreaterThanEqual,
        GreaterThanOrEqual = GreaterThanEqual,
        GreaterThanOrEqualTo = GreaterThanEqual,
        Greater = GreaterThan,
    }
}
