/*
 * Tracks an Infection veteran achievement from a collection of the player's matches. Both the
 * completion test and the progress value use the base class's CountWinnerOfGameModeType with
 * GameModeType.Infection. CheckComplete also requires the current mode to be Infection and the
 * count to reach MinimunNumberGames.
 */
using System.Collections.Generic;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedVeteran : MatchPlayerCollectionProgressAchievement
    {
        private const int MinimunNumberGames = 10;
        
        public InfectedVeteran(SessionMode sessionMode) : 
            base(AchievementType.InfectedVeteran,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedVeteranDescription,
                10,
                AchievementType.InfectedMaster,
                0,
                10,
                sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && CountWinnerOfGameModeType(matchPlayers, GameModeType.Infection) >= MinimunNumberGames;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
        {
            // Runs regardless of the current game mode, so progress is refreshed even after
            // non-Infection matches.
            CurrentValue = CountWinnerOfGameModeType(matchPlayers, GameModeType.Infection);
        }
    }
}
