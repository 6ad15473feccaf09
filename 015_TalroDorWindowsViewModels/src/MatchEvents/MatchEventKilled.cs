/*
 * Builds a kill event from the shot event that caused it, taking over that shot's device, time,
 * shooter, hit location and weapon, so the kill is stamped at the shot's second. Health is saved
 * before the device is marked dead so that undo can restore it. The shooter gets credit, a hit-by
 * log line and a kill notification only when a shooter exists, and undo removes each of them.
 */
using System;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    /// <summary>
    /// Kills the device that the last shot hit and gives the kill to that shot's shooter, with
    /// the shot's hit location and weapon; undoing it gives the device back its health.
    /// </summary>
    public class MatchEventKilled : MatchEventBase, IMatchEventKilled
    {
        /// <summary>
        /// EventIndex is 0 and DisplayOnStatus is true, so the kill message also goes to the status
        /// pane.
        /// </summary>
        public MatchEventKilled(MatchPageViewModel match, MatchEventShot lastShot)
            : base(lastShot.HostDevice, match, 0, lastShot.SecondsFromStart, true)
        {
            ShooterHostDevice = lastShot.ShooterHostDevice;
            HitLocation = lastShot.HitLocation;
            ShooterDeviceType = lastShot.ShooterDeviceType;
        }

        public MatchHostDeviceViewModel ShooterHostDevice { get; }

        public Guid? ShooterMatchHostDeviceId => ShooterHostDevice?.Id;

        public short HealthBeforeDeath { get; private set; }

        public DeviceHitLocation HitLocation { get; }

        public DeviceType ShooterDeviceType { get; }

        public override string Message => $"{HostDevice.PlayerName} {DisplayResources.Killed}";

        protected override void ExecuteAction()
        {
            HealthBeforeDeath = HostDevice.CurrentHealth;
            HostDevice.MarkKilled();
            if (ShooterHostDevice == null)
                return;

            ShooterHostDevice.MarkKilledSomeone(HitLocation);
            GenerateShotByMessage(DisplayResources.Killed, ShooterHostDevice, HostDevice, HitLocation);
            GenerateShotNotification(ShooterHostDevice, HostDevice, ShooterDeviceType);
        }

        protected override void UnexecuteAction()
        {
            HostDevice.UndoKilled(HealthBeforeDeath);
            // Runs even without a shooter; in that case no line was stored, and the lookup finds
            // nothing to remove.
            RemoveHostDeviceLog(HostDevice);
            if (ShooterHostDevice == null)
                return;

            ShooterHostDevice.UndoKilledSomeone();
            RemoveNotification();
        }
    }
}
