/*
 * Carries a hit on equipment with its damage, location, shooter device type and kill flag;
 * executing it changes no player or match state.
 */
using TalroDor.Common.Extensions;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.MatchEventsBq {
    public class MatchEventBqHitEquipment : MatchEventBqBase {
        public int AmountDamaged { get; }
        public DeviceHitLocation HitLocation { get; }
        public DeviceType ShooterDeviceType { get; }
        public bool WasKilled { get; }

        public MatchEventBqHitEquipment(BattleQuestMatchPageViewModel match, BattleQuestMatchPlayerViewModel affectedPlayer, int eventIndex, int secondsFromStart, int amountDamaged, DeviceHitLocation hitLocation, DeviceType shooterDeviceType, BattleQuestMatchPlayerViewModel playerShooter, bool wasKilled)
            : base(match, affectedPlayer, eventIndex, secondsFromStart) {
            AmountDamaged = amountDamaged;
            HitLocation = hitLocation;
            ShooterDeviceType = shooterDeviceType;
            WasKilled = wasKilled;
        }

        /// <summary>
        /// The body is empty, yet Execute still sets Executed, so this event takes part in
        /// IsMatchingExecutedEvent comparisons.
        /// </summary>
        protected override void ExecuteEvent() {
        }
    }
}
