/*
 * Declares an achievement with a numeric range and current value; ProgressAchievement clamps the
 * value into that range.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    public interface IProgressAchievement : IAchievement
    {
        int MinValue { get; set; }

        int MaxValue { get; set; }

        int CurrentValue { get; set; }
    }
}
