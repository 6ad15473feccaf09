namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Starts at 1, so a zero value matches no product.
    /// </summary>
    public enum ErrorProduct
    {
        Ice = 1,
        WebApi = 2,
        Barracks = 3,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        SW = 4
    }
}
