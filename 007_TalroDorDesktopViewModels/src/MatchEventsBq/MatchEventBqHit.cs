/*
 * Applies a recorded hit: it damages the affected player, credits the shooter when one is known,
 * and posts a kill notification when the hit was lethal.
 */
using System;
using TalroDor.Common.Extensions;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.MatchEventsBq {
    public class MatchEventBqHit : MatchEventBqBase {
        public int AmountDamaged { get; }
        public DeviceHitLocation HitLocation { get; }
        public DeviceType ShooterDeviceType { get; }
        public BattleQuestMatchPlayerViewModel PlayerShooter { get; }
        public bool WasKilled { get; }

        public MatchEventBqHit(BattleQuestMatchPageViewModel match, BattleQuestMatchPlayerViewModel affectedPlayer, int eventIndex, int secondsFromStart, int amountDamaged, DeviceHitLocation hitLocation, DeviceType shooterDeviceType, BattleQuestMatchPlayerViewModel playerShooter, bool wasKilled)
            : base(match, affectedPlayer, eventIndex, secondsFromStart) {
            AmountDamaged = amountDamaged;
            HitLocation = hitLocation;
            ShooterDeviceType = shooterDeviceType;
            PlayerShooter = playerShooter;
            WasKilled = wasKilled;
        }

        protected override void ExecuteEvent() {
            // Friendly damage depends on the game type and both team IDs; with no shooter, a null
            // team ID is passed.
            bool isFriendlyDamage = Match.Game.Type.IsFriendlyDamage(AffectedPlayer.GamePlayer.TeamId, PlayerShooter?.GamePlayer.TeamId);
            AffectedPlayer.HitBySomeone(AmountDamaged, WasKilled, HitLocation, isFriendlyDamage);
            // The null-conditional call skips shooter bookkeeping when the hit has no known
            // shooter.
            PlayerShooter?.ShotSomeone(AmountDamaged, WasKilled, HitLocation, isFriendlyDamage);

            // On a kill the notification is built with the shooter as given, which may be null.
            if (WasKilled)
                GenerateKilledNotification(PlayerShooter, AffectedPlayer, ShooterDeviceType);
        }
    }
}
