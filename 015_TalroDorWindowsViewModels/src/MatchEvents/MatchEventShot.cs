/*
 * Represents one shot during a match as an undoable event, and what it does depends on the kind of
 * device that was hit. ExecuteAction and UnexecuteAction switch on the hit device's DeviceType.
 * Domination boxes go to the domination score view model, bells go to the bells score view model,
 * and any other device is treated as a player hit that damages the target and credits the shooter.
 * The shooter is held both as a view model and as an id and address derived from it. An event
 * rebuilt from IMatchEventShot therefore carries only the id until SetMatchViewModel looks the
 * device up in the match.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    public class MatchEventShot : MatchEventBase, IMatchEventShot
    {
        #region Constructors

        public MatchEventShot()
            : base()
        {

        }

        /// <summary>
        /// Assigning ShooterHostDevice here also fills in ShooterMatchHostDeviceAddress and
        /// ShooterMatchHostDeviceId through that property's setter.
        /// </summary>
        public MatchEventShot(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountDamaged, DeviceHitLocation hitLocation, DeviceType deviceType, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart)
        {
            ShooterHostDevice = shooterHostDevice;
            AmountDamaged = amountDamaged;
            HitLocation = hitLocation;
            ShooterDeviceType = deviceType;
        }

        /// <summary>
        /// Only the shooter's id is copied here, and a null id is stored as Guid.Empty; the
        /// ShooterHostDevice object stays unset until SetMatchViewModel resolves it from this id.
        /// </summary>
        public MatchEventShot(IMatchEventShot matchEventShot)
            : base(matchEventShot)
        {
            AmountDamaged = matchEventShot.AmountDamaged;
            HitLocation = (DeviceHitLocation)matchEventShot.HitLocation;
            ShooterDeviceType = (DeviceType)matchEventShot.ShooterDeviceType;
            ShooterMatchHostDeviceId = matchEventShot.ShooterMatchHostDeviceId ?? Guid.Empty;
        }

        #endregion

        public override string Message
        {
            get
            {
                // Until both devices are known there is no summary and null is returned, for
                // example on an event copied from IMatchEventShot before SetMatchViewModel has
                // run.
                if (HostDevice == null || ShooterHostDevice == null)
                    return null;

                // The format arguments are the shooter's player name, then the target's player
                // name, then the hit location as text from the hit device's GetHitLocation.
                return String.Format(DisplayResources.ShotSummaryMessage, ShooterHostDevice.PlayerName, HostDevice.PlayerName, HostDevice.GetHitLocation(HitLocation));
            }
        }

        /// <summary>
        /// Gets or sets the amount damaged by this event.
        /// </summary>
        /// <remarks>
        /// This value is specific to the DeviceHitLocation.
        /// </remarks>
        public Int16 AmountDamaged
        {
            get { return GetValue(() => AmountDamaged); }
            set { SetValue(() => AmountDamaged, value, c => c.Message); }
        }

        /// <summary>
        /// Gets or sets where the Host Device was hit.
        /// </summary>
        public DeviceHitLocation HitLocation
        {
            get { return GetValue(() => HitLocation); }
            set { SetValue(() => HitLocation, value, c => c.Message); }
        }

        /// <summary>
        /// Gets or sets the DeviceType of the device that performed the shot.
        /// </summary>
        public DeviceType ShooterDeviceType
        {
            get { return GetValue(() => ShooterDeviceType); }
            set { SetValue(() => ShooterDeviceType, value); }
        }

        // The shared contract keeps the shooter optional.
        Guid? IMatchEventShot.ShooterMatchHostDeviceId { get { return ShooterMatchHostDeviceId; } }

        /// <summary>
        /// Gets or sets the device that performed the shot.
        /// </summary>
        public MatchHostDeviceViewModel ShooterHostDevice
        {
            get { return GetValue(() => ShooterHostDevice); }
            set
            {
                // The view model is stored first and Message is notified; the address and id below
                // are then kept in step, becoming null and Guid.Empty when the shooter is cleared.
                SetValue(() => ShooterHostDevice, value, c => c.Message);

                ShooterMatchHostDeviceAddress = value == null ? null : value.ZigbeeAddress;
                ShooterMatchHostDeviceId = value == null ? Guid.Empty : value.Id;
            }
        }

        /// <summary>
        /// Address of the MatchHostDevice the ShooterHostDevice belongs to.
        /// </summary>
        public String ShooterMatchHostDeviceAddress
        {
            get { return GetValue(() => ShooterMatchHostDeviceAddress); }
            set { SetValue(() => ShooterMatchHostDeviceAddress, value); }
        }

        /// <summary>
        /// Unique id of the MatchHostDevice the ShooterHostDevice belongs to.
        /// </summary>
        public Guid ShooterMatchHostDeviceId
        {
            get { return GetValue(() => ShooterMatchHostDeviceId); }
            set { SetValue(() => ShooterMatchHostDeviceId, value); }
        }

        #region Private Methods

        protected override void ExecuteAction()
        {
            // The branch is chosen by the device that was hit, not by ShooterDeviceType;
            // UnexecuteAction switches the same way, so an undo takes the branch that matches the
            // execute.
            switch(HostDevice.DeviceType)
            {
                case DeviceType.DominationBox:
                    ExecuteDominationBoxHit();
                    break;
                case DeviceType.HellsBells:
                    ExecuteBellHit();
                    break;
                default:
                    ExecuteNormalHit();
                    break;
            }
        }

        /// <summary>
        /// Applies AmountDamaged to the target and logs it there, then records the hit on the
        /// shooter with this HitLocation and logs it there; UnexecuteNormalHit reverses both sides
        /// using the same amount.
        /// </summary>
        private void ExecuteNormalHit()
        {
            //Tell the hit device it was hit
            HostDevice.MarkHit(AmountDamaged);
            GenerateShotByMessage(DisplayResources.ShotByMessage, ShooterHostDevice, HostDevice, HitLocation);

            ShooterHostDevice.MarkHitSomeone(HitLocation);
            GenerateShotMessage(DisplayResources.ShotMessage, ShooterHostDevice, HostDevice, HitLocation);
        }

        private void ExecuteDominationBoxHit()
        {
            // Outside a standard match, or when its score view model has no domination support,
            // the shot does nothing and ShouldRecordEvent keeps whatever value it had.
            MatchStandardPageViewModel standardMatch = Match as MatchStandardPageViewModel;
            if (standardMatch == null)
                return;

            var dominationViewModel = standardMatch.ScoreViewModel as IMatchScoreDominationViewModel;
            if (dominationViewModel == null)
                return;

            // The score view model decides whether the box was taken; only when it returns true is
            // the event recorded and the message, notification and equipment credit for the
            // shooter produced.
            ShouldRecordEvent = dominationViewModel.StartDominationBox(ShooterHostDevice, HostDevice, this);
            if (ShouldRecordEvent)
            {
                // The taken message always uses DeviceHitLocation.Body rather than this event's
                // HitLocation.
                GenerateShotMessage(DisplayResources.DominationBoxTakenMessage, ShooterHostDevice, HostDevice, DeviceHitLocation.Body);
                GenerateShotNotification(ShooterHostDevice, HostDevice, ShooterDeviceType);
                ShooterHostDevice.MarkEquipmentHit(DeviceType.DominationBox, Match.GameModeType);
            }
        }

        private void ExecuteBellHit()
        {
            MatchStandardPageViewModel standardMatch = Match as MatchStandardPageViewModel;
            if (standardMatch == null)
                return;

            MatchScoreHellsBellsViewModel hellsViewModel = standardMatch.ScoreViewModel as MatchScoreHellsBellsViewModel;
            if (hellsViewModel == null)
                return;

            // The hit is scored for the shooter's team, taken from its Parent, and then the
            // shooter device itself is credited with an equipment hit for the current game mode.
            var team = ShooterHostDevice.Parent;
            hellsViewModel.ProcessHit(team);

            ShooterHostDevice.MarkEquipmentHit(DeviceType.HellsBells, Match.GameModeType);
        }

        protected override void UnexecuteAction()
        {
            switch (HostDevice.DeviceType)
            {
                case DeviceType.DominationBox:
                    UnexecuteDominationBoxHit();
                    break;
                case DeviceType.HellsBells:
                    UnexecuteBellHit();
                    break;
                default:
                    UnexecuteNormalHit();
                    break;
            }
        }

        private void UnexecuteNormalHit()
        {
            // Undo removes the same AmountDamaged that ExecuteNormalHit applied, then drops the
            // log entries added to the target and to the shooter.
            HostDevice.UndoHit(AmountDamaged);
            RemoveHostDeviceLog(HostDevice);

            ShooterHostDevice.UndoHitSomeone();
            RemoveHostDeviceLog(ShooterHostDevice);
        }

        private void UnexecuteDominationBoxHit()
        {
            MatchStandardPageViewModel standardMatch = Match as MatchStandardPageViewModel;
            if (standardMatch == null)
                return;

            // Only the shooter's log entry and the notification are removed here.
            RemoveHostDeviceLog(ShooterHostDevice);
            RemoveNotification();
        }

        private void UnexecuteBellHit()
        {
            MatchStandardPageViewModel standardMatch = Match as MatchStandardPageViewModel;
            if (standardMatch == null)
                return;

            var hellsViewModel = standardMatch.ScoreViewModel as MatchScoreHellsBellsViewModel;
            // Undo removes the hit from the same team, the shooter's Parent, that ExecuteBellHit
            // credited.
            if (hellsViewModel != null)
            {
                MatchTeamViewModel team = ShooterHostDevice.Parent;
                hellsViewModel.RemoveHit(team);
            }
        }

        #endregion

        public override void SetMatchViewModel(MatchPageViewModel match)
        {
            base.SetMatchViewModel(match);
            // Reconnects the shooter after loading by matching ShooterMatchHostDeviceId against
            // the match's TeamHostDevices; if none matches, the setter receives null and so resets
            // the id to Guid.Empty and the address to null.
            ShooterHostDevice = match.TeamHostDevices.FirstOrDefault(s => s.Id == ShooterMatchHostDeviceId);
        }
    }
}
