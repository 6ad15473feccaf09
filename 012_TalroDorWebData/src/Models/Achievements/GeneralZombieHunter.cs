/*
 * Match achievement, worth 10, completed when any equipment hit recorded for the player ended in a
 * kill on a Collar, Fob, Glove or Pod device. The General type is used in every session mode.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralZombieHunter : MatchPlayerAchievementBase
    {
        public GeneralZombieHunter(SessionMode sessionMode)
            : base(AchievementType.GeneralZombieHunter, AchievementCategoryType.Chasing, DisplayResources.GeneralZombieHunterDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        /// <summary>
        /// One qualifying killed hit is enough. Hits that did not kill, and hits on other device
        /// types, are ignored, and the game mode is not checked.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Types only found in zombie or hostage game.
            return value.MatchEventHitEquipments.Any(x => x.WasKilled && (x.EquipmentDeviceType == DeviceType.Collar || x.EquipmentDeviceType == DeviceType.Fob || x.EquipmentDeviceType == DeviceType.Glove || x.EquipmentDeviceType == DeviceType.Pod));
        }
    }
}
