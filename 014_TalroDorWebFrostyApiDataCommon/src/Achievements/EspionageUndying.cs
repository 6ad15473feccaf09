/*
 * Awards a single-match achievement for winning an Espionage game with no deaths and at least five
 * kills. The session mode picks both the achievement type and its description: Solo gets the
 * Undying variants, and any other mode gets the IronMan ones.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class EspionageUndying : MatchPlayerAchievementBase
    {
        public EspionageUndying(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.EspionageUndying : AchievementType.EspionageIronMan, AchievementCategoryType.Game, sessionMode == SessionMode.Solo? DisplayResources.EspionageUndyingDescription : DisplayResources.EspionageIronManDescription, 10, sessionMode == SessionMode.Solo? AchievementType.EspionageEliteExpert : AchievementType.EspionageEliteExpertTag, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Example: a winner with 0 deaths and 5 kills passes, while 4 kills or a single death
            // fails.
            return gameMode == GameModeType.Espionage && matchPlayer.Winner && matchPlayer.Deaths == 0 && matchPlayer.Kills >= 5;
        }

    }
}
