namespace PelbeNo.Windows.Extensions;

public static class CompareExtensions
{
    /// <summary>
    /// For applying a clearer / more readable Compare object in code
    /// value1 is always on the LEFT and value2 is always on the RIGHT
    /// </summary>
    public static bool CompareValues(this PelbeNo.Common.Enums.Compare compare, double value1, double value2)
    {
        // Equal uses exact double equality, so values that differ by rounding compare unequal; any
        // comparison with NaN is false.
        return compare switch
        {
            PelbeNo.Common.Enums.Compare.LessThan => value1 < value2,
            PelbeNo.Common.Enums.Compare.LessThanEqual => value1 <= value2,
            PelbeNo.Common.Enums.Compare.Equal => value1 == value2,
            PelbeNo.Common.Enums.Compare.GreaterThanEqual => value1 >= value2,
            PelbeNo.Common.Enums.Compare.GreaterThan => value1 > value2,
            _ => throw new System.ArgumentOutOfRangeException()
        };
    }
}
