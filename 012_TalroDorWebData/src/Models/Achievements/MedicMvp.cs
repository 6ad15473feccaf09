/*
 * Awards 10 points, parented by MasterMedic, to a player who finished on top in a MissionMedic
 * match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicMvp : MatchPlayerAchievementBase
    {
        public MedicMvp(SessionMode sessionMode)
            : base(
                AchievementType.MedicMvp, 
                AchievementCategoryType.MissionMedic, 
                DisplayResources.MedicMvpDescription,
                10,
                AchievementType.MasterMedic, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Both the mode check and TopPlayerFinish must be true, so a top finish in any other
            // mode does not count.
            return gameMode == GameModeType.MissionMedic && value.TopPlayerFinish;
        }
    }
}
