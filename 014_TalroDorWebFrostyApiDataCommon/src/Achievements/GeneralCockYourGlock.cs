/*
 * Completes when any hit event in the player's match is a kill made with a pistol or blaster
 * device by this player. Events are gathered from every player on every team of the match and then
 * filtered by shooter id, not taken from this player's events alone.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralCockYourGlock : MatchPlayerAchievementBase
    {
        public GeneralCockYourGlock(SessionMode sessionMode) : base(AchievementType.GeneralCockYourGlock, AchievementCategoryType.General, DisplayResources.GeneralCockYourGlockDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            var matchEvents = value.MatchTeam.Match.MatchTeams.SelectMany(x => x.MatchPlayers).SelectMany(x => x.MatchEvents);
            // Any stops at the first qualifying kill. Only the device types Pistol, PlasmaPistol,
            // BlasterPistol and Blaster are accepted, and ShooterMatchPlayerId must equal
            // value.PlayerId.
            var hits = matchEvents.OfType<MatchEventHitTransportModel>().Any(x => x.WasKilled && (x.ShooterDeviceType == DeviceType.Pistol || x.ShooterDeviceType == DeviceType.PlasmaPistol || x.ShooterDeviceType == DeviceType.BlasterPistol || x.ShooterDeviceType == DeviceType.Blaster) && x.ShooterMatchPlayerId == value.PlayerId);
            return hits;
        }
    }
}
