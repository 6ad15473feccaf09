/*
 * Decides, for one match, whether an elite-difficulty player reached at least ten kills with a
 * kills-to-deaths ratio of four or more, outside team deathmatch, data denial and free-for-all.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeOutOfBubblegum : MatchPlayerAchievementBase
    {
        public ChallengeOutOfBubblegum(SessionMode sessionMode)
            : base(AchievementType.ChallengeOutOfBubblegum, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeOutOfBubblegumDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode == GameModeType.TeamDeathmatch || gameMode == GameModeType.DataDenial || gameMode == GameModeType.FreeForAll)
                return false;

            if (!matchPlayer.DifficultyFlag.IsElite())
                return false;

            // With zero deaths, the kill count itself is used as the ratio, which avoids dividing
            // by zero. Otherwise integer division truncates, so 13 kills and 3 deaths give 4 and
            // pass, while 11 and 3 give 3 and fail.
            var ratio = matchPlayer.Deaths == 0
                ? matchPlayer.Kills
                : matchPlayer.Kills / matchPlayer.Deaths;

            return matchPlayer.Kills >= 10 && ratio >= 4;
        }
    }
}
