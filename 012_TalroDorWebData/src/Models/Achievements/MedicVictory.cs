/*
 * Awards 10 points, under MasterMedic, to any player on the winning side of a MissionMedic match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicVictory : MatchPlayerAchievementBase
    {
        public MedicVictory(SessionMode sessionMode)
            : base(
                AchievementType.MedicVictory,
                AchievementCategoryType.MissionMedic,
                DisplayResources.MedicsVictoryDescription, 
                10,
                AchievementType.MasterMedic, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Returning early keeps wins in other modes from counting, and the Winner flag alone
            // decides the MissionMedic case.
            if (gameMode != GameModeType.MissionMedic)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
