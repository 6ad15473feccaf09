/*
 * Base for achievements judged over a whole set of a player's match records. It fixes the progress
 * input to a sequence of match-player models and supplies two counting helpers that subclasses use
 * both in completion checks and in progress updates.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class MatchPlayerCollectionProgressAchievement
        : ProgressAchievement<IEnumerable<MatchPlayerTransportModel>>
    {
        protected MatchPlayerCollectionProgressAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        {
        }

        protected int CountWinnerOfGameModeType(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
        {
            // Counts records whose match used the given mode and which the player won. The mode is
            // read through MatchTeam.Match, so each record needs those references set.
            return matchPlayers.Count(x => gameModeType.Equals(x.MatchTeam.Match.GameModeType) && x.Winner);
        }

        protected int CountPlayedOfGameModeType(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
        {
            return matchPlayers.Count(x => gameModeType.Equals(x.MatchTeam.Match.GameModeType));
        }
    }
}
