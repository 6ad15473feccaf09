/*
 * Platoon progress achievement that counts won Platoon matches across a player's records. It
 * completes at ten wins and reports the same count as progress.
 */
using System.Collections.Generic;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonVeteran
        : MatchPlayerCollectionProgressAchievement
    {
        private const int MinimumNumberGames = 10;

        public PlatoonVeteran(SessionMode sessionMode)
            : base(AchievementType.Veteran, AchievementCategoryType.Platoon, DisplayResources.PlatoonVeteranDescription, 10, AchievementType.FrostyApi, 0, MinimumNumberGames, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
        {
            // The passed mode only gates whether the check applies. The count always covers
            // records from Platoon matches, whatever other modes the sequence contains.
            return GameModeType.Platoon.Equals(gameModeType) && CountWinnerOfGameModeType(matchPlayers, GameModeType.Platoon) >= MinimumNumberGames;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
        {
            // The base setter clamps this to 0..10, so 15 wins still show as 10.
            CurrentValue = CountWinnerOfGameModeType(matchPlayers, GameModeType.Platoon);
        }
    }
}
