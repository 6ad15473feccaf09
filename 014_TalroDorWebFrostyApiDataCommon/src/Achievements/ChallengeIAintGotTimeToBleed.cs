/*
 * Decides, for one match, whether an elite-difficulty player scored at least five kills without
 * dying in any mode other than team deathmatch, data denial, free-for-all and rampage.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeIAintGotTimeToBleed : MatchPlayerAchievementBase
    {
        public ChallengeIAintGotTimeToBleed(SessionMode sessionMode)
            : base(AchievementType.ChallengeIAintGotTimeToBleed, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeIAintGotTimeToBleedDescription, 10, null, sessionMode)
        {
        }

        private const int MinimalKills = 5;

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // Difficulty is checked first, so a non-elite player is rejected whatever the mode or
            // stats.
            if (!matchPlayer.DifficultyFlag.IsElite())
                return false;

            if (gameModeType.Equals(GameModeType.TeamDeathmatch) || gameModeType.Equals(GameModeType.DataDenial) ||
                gameModeType.Equals(GameModeType.FreeForAll) || gameModeType.Equals(GameModeType.Rampage))
                return false;

            // Both parts must hold: 5 kills with 0 deaths passes, while 12 kills with 1 death
            // fails.
            return matchPlayer.Kills >= MinimalKills && matchPlayer.Deaths == 0;
        }
    }
}
