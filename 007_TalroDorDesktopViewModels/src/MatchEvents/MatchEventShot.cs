using System;
using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using DeviceTypeExtensions = TalroDor.Desktop.ViewModels.Extensions.DeviceTypeExtensions;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// This event gets triggered everytime a shot is performed.
    /// </summary>
    public class MatchEventShot : MatchEventBase, IMatchEventShot
    {
        #region Public Methods

        /// <summary>
        /// Constructor for hydrating.
        /// </summary>
        public MatchEventShot()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="match">The match that this event occured in.</param>
        /// <param name="eventIndex">The index of the event.</param>
        /// <param name="secondsFromStart">The amount of seconds since the match was started.</param>
        /// <param name="amountDamaged">The amount of damage inflicted.</param>
        /// <param name="hitLocation">The hit location on the device.</param>
        /// <param name="deviceType">The device type that did the shooting.</param>
        /// <param name="shooterHostDevice">The match host device that did the shooting.</param>
        /// <param name="hostDevice">The match host device that got shot.</param>
        public MatchEventShot(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountDamaged, DeviceHitLocation hitLocation, DeviceType deviceType, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice) :
            base(hostDevice, match, eventIndex, secondsFromStart)
        {
            // Setting the shooter also fills ShooterMatchHostDeviceId through its setter.
            ShooterHostDevice = shooterHostDevice;
            AmountDamaged = amountDamaged;
            HitLocation = hitLocation;
            ShooterDeviceType = deviceType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientHitEventContext">Contains all the information about the hit event.</param>
        /// <param name="matchHostDeviceViewModel">The host device that got hit.</param>
        public MatchEventShot(IClientHitEventContext clientHitEventContext, MatchHostDeviceViewModel matchHostDeviceViewModel) :
            this(clientHitEventContext.MatchPageViewModel, clientHitEventContext.EventIndex, clientHitEventContext.SecondsFromStart, clientHitEventContext.Damage,
                clientHitEventContext.HitLocation, clientHitEventContext.DeviceType, clientHitEventContext.ShooterHostDevice, matchHostDeviceViewModel)
        {
        }

        /// <summary>
        /// The message for display on the status pane.
        /// </summary>
        public override string Message
        {
            get
            {
                if (HostDevice == null || ShooterHostDevice == null) return null;
                return string.Format(DisplayResources.ShotSummaryMessage, ShooterHostDevice.PlayerName, HostDevice.PlayerName, HostDevice.GetHitLocation(HitLocation));
            }
        }

        /// <summary>
        /// Gets or sets the amount of health damaged from this shot.
        /// </summary>
        public short AmountDamaged
        {
            get => GetValue<short>(expression => AmountDamaged);
            set => SetValue(expression => AmountDamaged, value, expression => Message);
        }

        /// <summary>
        /// Gets or sets the hit location that killed the player.
        /// </summary>
        public DeviceHitLocation HitLocation
        {
            get => GetValue<DeviceHitLocation>(expression => HitLocation);
            set => SetValue(expression => HitLocation, value, expression => Message);
        }

        /// <summary>
        /// Gets or sets the device type that did the shooting.
        /// </summary>
        public DeviceType ShooterDeviceType
        {
            get => GetValue<DeviceType>(expression => ShooterDeviceType);
            set => SetValue(expression => ShooterDeviceType, value);
        }

        /// <summary>
        /// Gets or sets the shooter.
        /// </summary>
        public MatchHostDeviceViewModel ShooterHostDevice
        {
            get => GetValue<MatchHostDeviceViewModel>(expression => ShooterHostDevice);
            set
            {
                SetValue(expression => ShooterHostDevice, value, expression => Message);
                ShooterMatchHostDeviceId = value?.Id;
            }
        }

        /// <summary>
        /// Gets or sets the shooter's match host device id.
        /// </summary>
        public System.Guid? ShooterMatchHostDeviceId
        {
            get => GetValue<System.Guid?>(expression => ShooterMatchHostDeviceId);
            set => SetValue(expression => ShooterMatchHostDeviceId, value);
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Determines what type of action we should perform depending on type of device that got shot.
        /// </summary>
        protected override void ExecuteAction()
        {
            // The victim's device type picks the handler. Objective devices score for the game
            // mode instead of taking damage, and any other type is treated as a player.
            switch (HostDevice.DeviceType)
            {
                case DeviceType.DominationBox:
                    ExecuteDominationBoxHit();
                    break;
                case DeviceType.HellsBell:
                // Both bell variants are scored the same way.
                case DeviceType.HellsBellBoost:
                    ExecuteBellHit();
                    break;
                case DeviceType.WirelessTarget:
                    ExecuteWirelessTargetHit();
                    break;
                default:
                    ExecuteNormalHit();
                    break;
            }
        }

        /// <summary>
        /// Processes a normal hit, which means that a player just got hit.
        /// </summary>
        private void ExecuteNormalHit()
        {
            // Damage is applied even when the shooter is unknown; only shooter credit and the peer
            // report need a shooter.
            HostDevice.MarkHit(AmountDamaged);

            if (ShooterHostDevice == null) return;

            // The false argument goes with a plain player hit, as opposed to the kill path, which
            // uses MarkKilledSomeone.
            ShooterHostDevice.MarkHitSomeone(HitLocation, false);
            SendPeerReportIfIsReportable();
        }

        /// <summary>
        /// Determines if a peer report should be sent.
        /// </summary>
        private void SendPeerReportIfIsReportable()
        {
            if (!DeviceTypeExtensions.PeerReportDeviceTypes.Contains(ShooterHostDevice.DeviceType)) return;
            // Hits is read after MarkHitSomeone, so the report carries the count including this
            // shot.
            new ServerHostPeerReportEvent(ShooterHostDevice.ZigbeeAddress, CommandEventType.HitDamaged, (int)HostDevice.GunId, ShooterHostDevice.Kills, ShooterHostDevice.Hits, 0).Send();
        }

        // <summary>
        // Starts a Domination match.
        // </summary>
        private void ExecuteDominationBoxHit()
        {
            var matchStandard = Match as MatchStandardPageViewModel;
            // Domination boxes only score in standard matches; in any other match the hit is
            // ignored.
            if (matchStandard == null) return;

            var matchDomination = matchStandard.ScoreViewModel as IMatchScoreDominationViewModel;
            if (matchDomination == null) return;

            // The score model decides whether this hit counts, for example whether the box was
            // actually started. When it does not, the event is not recorded and no notification or
            // credit is given.
            ShouldRecordEvent = matchDomination.StartDominationBox(ShooterHostDevice, HostDevice, this);
            if (ShouldRecordEvent)
            {
                GenerateShotNotification(ShooterHostDevice, HostDevice, ShooterDeviceType);
                ShooterHostDevice.MarkEquipmentHit(DeviceType.DominationBox, Match.GameModeType);
            }
        }

        /// <summary>
        /// Processes a hit to a bell.
        /// </summary>
        private void ExecuteBellHit()
        {
            var matchHellsBells = Match.ScoreViewModel as MatchScoreHellsBellsViewModel;
            if (matchHellsBells == null) return;

            // The shooter's parent, its team, is what the bells score for. This dereferences the
            // shooter with no null check.
            var memberTeamColor = ShooterHostDevice.Parent;
            matchHellsBells.ProcessHit(memberTeamColor);
            // Recorded as HellsBell even for a HellsBellBoost hit.
            ShooterHostDevice.MarkEquipmentHit(DeviceType.HellsBell, Match.GameModeType);
        }

        /// <summary>
        /// Starts a Wireless Target match.
        /// </summary>
        private void ExecuteWirelessTargetHit()
        {
            var matchWirlessTarget = Match.ScoreViewModel as IMatchScoreWirelessTargetViewModel;
            if (matchWirlessTarget == null) return;

            // As with domination, the score model's answer decides whether the event is recorded
            // and the shooter credited.
            ShouldRecordEvent = matchWirlessTarget.WirelessTargetHit(ShooterHostDevice, HostDevice, this);
            if (ShouldRecordEvent)
            {
                GenerateShotNotification(ShooterHostDevice, HostDevice, ShooterDeviceType);
                ShooterHostDevice.MarkEquipmentHit(DeviceType.WirelessTarget, Match.GameModeType);
            }
        }

        /// <summary>
        /// Maps this event to thedata.MatchEvent that can be saved.
        /// </summary>
        /// <returns>Returns the data.MatchEvent.</returns>
        public override MatchEvent ToMatchEvent()
        {
            return new TalroDor.Data.MatchEventShot(this);
        }

        #endregion Public Methods
    }
}
