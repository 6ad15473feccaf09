/*
 * Completes when any of the player's equipment hit events records a kill by one of four device
 * types: the three zombie variants or the sniper.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralZombieHunter : MatchPlayerAchievementBase
    {
        public GeneralZombieHunter(SessionMode sessionMode)
            : base(AchievementType.GeneralZombieHunter,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralZombieHunterDescription,
                10,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Only this player's own MatchEventHitEquipments are searched, not the events of every
            // player as in the kill-club checks. An empty collection yields false.
            bool anyMatchPlayerDeath = value.MatchEventHitEquipments.Any(x => x.WasKilled &&
                (x.EquipmentDeviceType == DeviceType.ZombiePrimary ||
                x.EquipmentDeviceType == DeviceType.ZombieShotgun ||
                x.EquipmentDeviceType == DeviceType.ZombieSmg ||
                x.EquipmentDeviceType == DeviceType.Sniper));

            return anyMatchPlayerDeath;
        }
    }
}
