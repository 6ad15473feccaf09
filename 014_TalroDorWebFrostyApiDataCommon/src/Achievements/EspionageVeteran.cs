/*
 * Tracks a career achievement that is reached after ten won Espionage matches. CheckComplete and
 * ApplyProgress count the same thing, wins whose own match game mode is Espionage, so stored
 * progress and the completion test stay in step. Session mode only changes the achievement types
 * passed to the base.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class EspionageVeteran : MatchPlayerCollectionProgressAchievement
    {
        public EspionageVeteran(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Solo ? AchievementType.EspionageVeteran : AchievementType.EspionageVeteranTag, AchievementCategoryType.Game, DisplayResources.EspionageVeteranDescription, 10, sessionMode == SessionMode.Solo ? AchievementType.EspionageEliteExpert : AchievementType.EspionageEliteExpertTag, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // The gameMode argument only gates the check. The count filters each player match by
            // that match's own game mode, so wins in other modes never count.
            return gameMode == GameModeType.Espionage && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Espionage && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Progress is the raw win count with no clamping here, so 12 wins stores 12.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Espionage && p.Winner);
        }
    }
}
