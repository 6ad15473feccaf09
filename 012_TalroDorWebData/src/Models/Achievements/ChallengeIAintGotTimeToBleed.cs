/*
 * Decides one challenge from a single match result: an Elite-difficulty player who finishes with
 * at least five kills and no deaths, outside four excluded game modes.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeIAintGotTimeToBleed : MatchPlayerAchievementBase
    {
        private const int MinimalKills = 5;

        public ChallengeIAintGotTimeToBleed(Enums.SessionMode sessionMode) : base(AchievementType.ChallengeIAintGotTimeToBleed, 
            AchievementCategoryType.Challenges,
            DisplayResources.ChallengeIAintGotTimeToBleedDescription,
            10, sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (matchPlayer.DifficultyFlag.IsElite() == false)
                return false;

            // Zombies, HitFactor, Ammo and Reverse always fail this challenge, whatever the
            // player's numbers.
            if (gameModeType.Equals(GameModeType.Zombies) || gameModeType.Equals(GameModeType.HitFactor) ||
                gameModeType.Equals(GameModeType.Ammo) || gameModeType.Equals(GameModeType.Reverse))
                return false;

            // For example, 5 kills and 0 deaths passes, while 9 kills and 1 death fails.
            return matchPlayer.Kills >= MinimalKills && matchPlayer.Deaths == 0;
        }
    }
}
