/*
 * Match event recording that one player's device healed another's at a hit location by an amount,
 * with a summary message and execute/undo steps that update both devices and their logs. Events
 * rebuilt from an IMatchEventHealed carry only the shooter's id. SetMatchViewModel must therefore
 * run before ExecuteAction or UnexecuteAction, because those dereference ShooterHostDevice without
 * a null check.
 */
using TalroDor.Windows.ViewModels.Interfaces;
using System;
using System.Linq;
using System.Linq.Expressions;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    using Windows.ViewModels;

    public class MatchEventHealed : MatchEventBase, IMatchEventHealed
    {
        public MatchEventHealed()
        { }

        public MatchEventHealed(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountHealed, DeviceHitLocation hitLocation, DeviceType shooterDeviceType, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, false)
        {
            ShooterHostDevice = shooterHostDevice;
            AmountHealed = amountHealed;
            HitLocation = hitLocation;
            ShooterDeviceType = shooterDeviceType;
        }

        /// <summary>
        /// Copies only the shooter id, so ShooterHostDevice stays null until SetMatchViewModel
        /// resolves it; the hit location is cast to DeviceHitLocation.
        /// </summary>
        public MatchEventHealed(IMatchEventHealed matchEvent)
            : base(matchEvent)
        {
            ShooterMatchHostDeviceId = matchEvent.ShooterMatchHostDeviceId;
            AmountHealed = matchEvent.AmountHealed;
            HitLocation = (DeviceHitLocation)matchEvent.HitLocation;
            ShooterDeviceType = matchEvent.ShooterDeviceType;
        }

        public override string Message
        {
            get
            {
                // Returns null instead of a partial text while either device is unresolved, as
                // right after construction from an interface.
                if (HostDevice == null || ShooterHostDevice == null)
                    return null;
                return string.Format(DisplayResources.HealedSummaryMessage, ShooterHostDevice.PlayerName, HostDevice.PlayerName, HostDevice.GetHitLocation(HitLocation));
            }
        }

        /// <summary>
        /// Setting AmountHealed or HitLocation also raises a change notification for Message.
        /// </summary>
        public short AmountHealed { get { return GetValue(() => AmountHealed); } set { SetValue(() => AmountHealed, value, c => c.Message); } }
        public DeviceHitLocation HitLocation { get { return GetValue(() => HitLocation); } set { SetValue(() => HitLocation, value, c => c.Message); } }
        public DeviceType ShooterDeviceType { get { return GetValue(() => ShooterDeviceType); } set { SetValue(() => ShooterDeviceType, value); } }

         public MatchHostDeviceViewModel ShooterHostDevice
        {
            get { return GetValue(() => ShooterHostDevice); }
            set
            {
                SetValue(() => ShooterHostDevice,
                         value,
                         c => c.Message);

                // Keeps the id in step with the device, since SetMatchViewModel later searches by
                // it; a null device stores Guid.Empty.
                ShooterMatchHostDeviceId = value == null ? Guid.Empty : value.Id;
            }
        }

        public Guid ShooterMatchHostDeviceId { get { return GetValue(() => ShooterMatchHostDeviceId); } set { SetValue(() => ShooterMatchHostDeviceId, value); } }

        /// <summary>
        /// Heals the target, then logs for the target, then records the shooter's hit with its log;
        /// UnexecuteAction reverses target first, then shooter.
        /// </summary>
        protected override void ExecuteAction()
        {
            HostDevice.MarkHealed(AmountHealed, false);

            GenerateShotByMessage(DisplayResources.HealedByMessage, ShooterHostDevice, HostDevice, HitLocation);
            
            ShooterHostDevice.MarkHitSomeone(HitLocation, true);

            GenerateShotMessage(DisplayResources.HealedMessage, ShooterHostDevice, HostDevice, HitLocation);
        }

        protected override void UnexecuteAction()
        {
            HostDevice.UndoHealed(AmountHealed);

            RemoveHostDeviceLog(HostDevice);

            ShooterHostDevice.UndoHitSomeone();

            RemoveHostDeviceLog(ShooterHostDevice);
        }

        public override void SetMatchViewModel(MatchPageViewModel match)
        {
            base.SetMatchViewModel(match);
            // If no team device has the stored id, the setter makes ShooterHostDevice null and
            // resets the id to Guid.Empty, so a later call cannot recover it.
            ShooterHostDevice = match.TeamHostDevices.FirstOrDefault(s => s.Id == ShooterMatchHostDeviceId);
        }
    }
}
