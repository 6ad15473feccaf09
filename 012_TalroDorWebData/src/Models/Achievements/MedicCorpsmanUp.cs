/*
 * Awards 10 points, under MasterMedic, to a player who played a MissionMedic match in the medic
 * role, whatever the outcome or stats.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicCorpsmanUp : MatchPlayerAchievementBase
    {
        public MedicCorpsmanUp(SessionMode sessionMode)
            : base(
                AchievementType.MedicCorpsmanUp,
                AchievementCategoryType.MissionMedic,
                DisplayResources.MedicCorpsemanUpDescription,
                10,
                AchievementType.MasterMedic, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // The mode passed in, not the match's own record, decides eligibility, so any other
            // mode returns false before the role is looked at.
            if (gameMode != GameModeType.MissionMedic)
            {
                return false;
            }

            return matchPlayer.RoleType == RoleType.Medic;
        }
    }
}
