/*
 * Achievement with a current value tracked within a minimum and maximum.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public interface IProgressAchievement : IAchievement
    {
        int MinValue { get; set; }
        int MaxValue { get; set; }
        int CurrentValue { get; set; }
    }
}
