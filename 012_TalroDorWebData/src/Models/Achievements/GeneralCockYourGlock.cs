/*
 * Awards a per-match achievement when the player made at least one kill with a sidearm device
 * type. It walks every team, player and event of the whole match, not just the player's own
 * events, and matches kills by shooter id.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralCockYourGlock : MatchPlayerAchievementBase
    {
        public GeneralCockYourGlock(SessionMode sessionMode) : base(AchievementType.HeadShot, AchievementCategoryType.General, DisplayResources.GeneralCockYourGlockDescription, 10, null, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Any of the four sidearm device types counts, and one qualifying kill is enough.
            // gameMode is ignored, and the shooter is matched by comparing ShooterMatchPlayerId
            // with the player's PlayerId.
            return value.MatchTeam.Match.MatchTeams
                .SelectMany(x => x.MatchPlayers)
                .SelectMany(x => x.MatchEvents)
                .OfType<MatchEventHit>() // Ignore Other events
                .Any(x => x.WasKilled && 
                            (x.ShooterDeviceType == DeviceType.Sidearm || 
                             x.ShooterDeviceType == DeviceType.TrainingSidearm || 
                             x.ShooterDeviceType == DeviceType.NerfSidearm || 
                             x.ShooterDeviceType == DeviceType.NerfTrainingSidearm)
                            && x.ShooterMatchPlayerId == value.PlayerId);
        }
    }
}
