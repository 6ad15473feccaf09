/*
 * Decides the SupplyGrab quick-supply achievement from one match result. The constructor picks the
 * SupplyGrab or HungerGames identifiers by session mode. CheckComplete grants the achievement for
 * a SupplyGrab win in a match that lasted at most one minute.
 */
using System;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SupplyGrabQuickSupply : MatchPlayerAchievementBase
    {
        public SupplyGrabQuickSupply (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabQuickSupply : AchievementType.HungerGamesQuickSupply,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames,
                        sessionMode == SessionMode.Live ? DisplayResources.SupplyGrabQuickSupplyDescription : DisplayResources.HungerGamesQuickSupplyDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabMatchPlayed : AchievementType.HungerGamesMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // ActualDuration is read as ticks of 100 ns, so the limit is 600,000,000 ticks. For
            // example, 450,000,000 ticks (45 s) passes and 61 s fails. The mode test comes first,
            // so other modes never read MatchTeam.
            return gameMode == GameModeType.SupplyGrab && matchPlayer.Winner && new TimeSpan(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 60;
        }
    }
}
