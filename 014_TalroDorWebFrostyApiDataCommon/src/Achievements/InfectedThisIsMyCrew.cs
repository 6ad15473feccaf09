/*
 * Awards an Infection achievement to a Player-role participant who never died while at least three
 * other match players also still hold the Player role. The role and death checks short-circuit
 * before AreThereEnoughSurvivors walks the other players.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedThisIsMyCrew : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfSurvivors = 3;

        public InfectedThisIsMyCrew(SessionMode sessionMode)
            : base(
                AchievementType.InfectedThisIsMyCrew,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedThisIsMyCrewDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(TransferModels.MatchPlayerTransportModel matchPlayer,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && RoleType.Player.Equals(matchPlayer.RoleType)
                   && matchPlayer.Deaths.Equals(0)
                   && AreThereEnoughSurvivors(matchPlayer);
        }

        private bool AreThereEnoughSurvivors(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            var matchPlayers = new AllOtherMatchPlayers(matchPlayer);

            // The count covers only what AllOtherMatchPlayers yields. Three Player-role entries
            // there pass, and two fail.
            return matchPlayers.Count(IsPlayer) >= MinimalNumberOfSurvivors;
        }

        private bool IsPlayer(MatchPlayerTransportModel matchPlayer)
        {
            return RoleType.Player.Equals(matchPlayer.RoleType);
        }
    }
}
