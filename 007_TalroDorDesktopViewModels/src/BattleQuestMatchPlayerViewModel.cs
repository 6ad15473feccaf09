/*
 * Holds one player's running statistics for a single match. It is built from a game player, and
 * the health that player's role has at that moment becomes the upper limit for later health
 * changes. Hit reports come in through HitBySomeone, and reports of this player hitting others
 * come through ShotSomeone. Both update the counters and add points from the options found three
 * parents above the game player. Respawned restores health from the role, and Accuracy is computed
 * on demand from Hits and ShotsFired.
 */
using System;
using System.Collections.ObjectModel;
using TalroDor.Desktop.ViewModels.MatchEventsBq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestMatchPlayerViewModel : BaseViewModel<BattleQuestMatchPlayerViewModel>
    {
        /// <summary>
        /// Read once in the constructor, so health after any hit never rises above the role's
        /// health at construction time.
        /// </summary>
        private int _startingHealth;

        public BattleQuestMatchPlayerViewModel(BattleQuestGamePlayerViewModel gamePlayer)
        {
            MatchEvents = new ObservableCollection<MatchEventBqBase>();
            GamePlayer = gamePlayer;
            _startingHealth = GamePlayer.Role.Health;
        }

        #region Properties

        public BattleQuestGamePlayerViewModel GamePlayer
        {
            get { return GetValue(c => c.GamePlayer); }
            set { SetValue(c => c.GamePlayer, value); }
        }

        /// <summary>
        /// Walks up three Parent levels from the game player, so all of those levels must be set
        /// before any scoring call.
        /// </summary>
        private BattleQuestOptionsViewModel Options
        {
            get { return GamePlayer.Parent.Parent.Parent.Options; }
        }

        public HostDeviceMatchState State
        {
            get { return GetValue(c => c.State); }
            set { SetValue(c => c.State, value); }
        }

        public BattleQuestArmoryItemViewModel AssignedEquipment
        {
            get { return GetValue(c => c.AssignedEquipment); }
            set { SetValue(c => c.AssignedEquipment, value); }
        }

        public byte GunId
        {
            get { return GetValue(c => c.GunId); }
            set { SetValue(c => c.GunId, value); }
        }

        public int Kills
        {
            get { return GetValue(c => c.Kills); }
            set { SetValue(c => c.Kills, value); }
        }

        public int Hits
        {
            get { return GetValue(c => c.Hits); }
            // Accuracy is passed here and on ShotsFired because it has no setter of its own and
            // depends on both values.
            set { SetValue(c => c.Hits, value, c => c.Accuracy); }
        }

        public int DamageDone
        {
            get { return GetValue(c => c.DamageDone); }
            set { SetValue(c => c.DamageDone, value); }
        }

        public int TimesHit
        {
            get { return GetValue(c => c.TimesHit); }
            set { SetValue(c => c.TimesHit, value); }
        }

        public int Deaths
        {
            get { return GetValue(c => c.Deaths); }
            set { SetValue(c => c.Deaths, value); }
        }

        public int Health
        {
            get { return GetValue(c => c.Health); }
            set { SetValue(c => c.Health, value); }
        }

        public int Score
        {
            get { return GetValue(c => c.Score); }
            set { SetValue(c => c.Score, value); }
        }

        public ObservableCollection<MatchEventBqBase> MatchEvents
        {
            get { return GetValue(c => c.MatchEvents); }
            set { SetValue(c => c.MatchEvents, value); }
        }

        public int Ammo
        {
            get { return GetValue(c => c.Ammo); }
            set { SetValue(c => c.Ammo, value); }
        }

        public int ShotsFired
        {
            get { return GetValue(c => c.ShotsFired); }
            set { SetValue(c => c.ShotsFired, value, c => c.Accuracy); }
        }

        public double Accuracy
        {
            // Without shots, any hit counts as full accuracy and no hits as zero. Otherwise the
            // result is a ratio capped at 1, so 3 hits out of 4 shots gives 0.75 and 5 hits out of
            // 4 shots gives 1.
            get { return ShotsFired == 0 ? Hits == 0 ? 0 : 1 : Math.Min(1d, Hits / (ShotsFired + 0.0)); }
        }

        #endregion Properties

        #region Events

        public void HitBySomeone(int amountDamaged, bool wasKilled, DeviceHitLocation hitLocation, bool wasFriendly)
        {
            // Clamped to the range 0 to _startingHealth. For example, with 30 health and 50 damage
            // the result is 0. A negative amount can raise health, but only up to that limit.
            Health = wasKilled ? 0 : Math.Min(Math.Max(0, Health - amountDamaged), _startingHealth);
            TimesHit += 1;
            // A death is counted whenever health ends at 0, even if wasKilled is false.
            if (Health == 0) Deaths += 1;
            Score += Options.GetScoreForBeingHit(hitLocation, wasKilled, wasFriendly);
        }

        public void ShotSomeone(int amountDamaged, bool wasKilled, DeviceHitLocation hitLocation, bool wasFriendly)
        {
            DamageDone += amountDamaged;
            Hits += 1;
            if (wasKilled) Kills += 1;
            Score += Options.GetScoreForHittingSomeone(hitLocation, wasKilled, wasFriendly);
        }

        public void Respawned()
        {
            Health = GamePlayer.Role.Health;
        }

        #endregion
    }
}
