using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Extensions
{
    /// <summary>
    /// Each tier holds every rule of the tiers below it, so a Legendary player is also Elite and
    /// Veteran.
    /// </summary>
    public static class DifficultyFlagExtensions
    {
        public static bool IsVeteran(this DifficultyFlag flag) => flag.HasFlag(DifficultyFlag.Veteran);

        public static bool IsElite(this DifficultyFlag flag) => flag.HasFlag(DifficultyFlag.Elite);

        public static bool IsLegendary(this DifficultyFlag flag) => flag.HasFlag(DifficultyFlag.Legendary);

        /// <summary>
        /// The experience bonus of a difficulty tier. The program states no tier's bonus anywhere,
        /// so no tier adds one until that rule is known.
        /// </summary>
        public static decimal ToBonus(this DifficultyFlag flag) => decimal.Zero;
    }
}
