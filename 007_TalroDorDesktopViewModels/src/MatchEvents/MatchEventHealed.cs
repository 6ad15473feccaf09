/*
 * Applies a healing shot from one device to another player. The constructor records the shooter,
 * the amount, the hit location and the shooter's device type. ExecuteAction heals the target and
 * marks the shooter as having hit someone. It then queues a background report, which is sent only
 * when the shooter is a hitbox, banner or screaming target kind of device. Setting
 * ShooterHostDevice also keeps ShooterMatchHostDeviceId in step. Changes to the amount, the
 * location or the shooter raise a change for Message too, so a bound summary refreshes.
 */
using System;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using MatchEvent = TalroDor.Data.MatchEvent;
using MatchEventHealedOption = TalroDor.Data.MatchEventHealed;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    public class MatchEventHealed : MatchEventBase, TalroDor.Common.Interfaces.IMatchEventHealed
    {
        #region constructors

        /// <summary>
        /// Unlike the forced kill and respawn events, this one leaves DisplayOnStatus at its
        /// default.
        /// </summary>
        public MatchEventHealed()
        {
        }

        public MatchEventHealed(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountHealed, DeviceHitLocation hitLocation, DeviceType shooterDeviceType, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, false)
        {
            ShooterHostDevice = shooterHostDevice;
            AmountHealed = amountHealed;
            HitLocation = hitLocation;
            ShooterDeviceType = shooterDeviceType;
        }

        #endregion

        #region methods 

        protected override void ExecuteAction()
        {
            HostDevice.MarkHealed(AmountHealed, false);

            ShooterHostDevice.MarkHitSomeone(HitLocation, true);


            // The report is built inside the queued work item, so Kills and Hits are read when it
            // runs, after MarkHitSomeone has already updated them.
            System.Threading.ThreadPool.QueueUserWorkItem((x) =>
            {

                // Shooters of any other device type are sent no report.
                if (ShooterHostDevice.DeviceType == DeviceType.Hitbox ||
                    ShooterHostDevice.DeviceType == DeviceType.Banner ||
                    ShooterHostDevice.DeviceType == DeviceType.ScreamingTarget ||
                    ShooterHostDevice.DeviceType == DeviceType.ScreamingTargetShell)
                        (new ServerHostPeerReportEvent(ShooterHostDevice.ZigbeeAddress, CommandEventType.HitHealed, (int)HostDevice.GunId, ShooterHostDevice.Kills, ShooterHostDevice.Hits, 0)).Send();

            });

        }

        public override string Message
        {
            get
            {
                // Both ends are needed for the summary, so a missing shooter or target gives null.
                if (HostDevice == null || ShooterHostDevice == null)
                    return null;

                return string.Format(PelbeNo.Common.Languages.DisplayResources.HealedSummaryMessage, ShooterHostDevice.PlayerName, HostDevice.PlayerName, HostDevice.GetHitLocation(HitLocation));
            }
        }
        #endregion

        #region properties 

        public short AmountHealed
        {
            get { return GetValue<MatchEventHealed, short>(c => c.AmountHealed); }
            set { SetValue<MatchEventHealed, short>(c => c.AmountHealed, value, c => c.Message); }
        }

        public DeviceHitLocation HitLocation
        {
            get { return GetValue<MatchEventHealed, DeviceHitLocation>(c => c.HitLocation); }
            set { SetValue<MatchEventHealed, DeviceHitLocation>(c => c.HitLocation, value, c => c.Message); }
        }


        public DeviceType ShooterDeviceType
        {
            get { return GetValue<MatchEventHealed, DeviceType>(c => c.ShooterDeviceType); }
            set { SetValue<MatchEventHealed, DeviceType>(c => c.ShooterDeviceType, value); }
        }

        public MatchHostDeviceViewModel ShooterHostDevice
        {
            get { return GetValue<MatchEventHealed, MatchHostDeviceViewModel>(c => c.ShooterHostDevice); }
            set
            {
                SetValue<MatchEventHealed, MatchHostDeviceViewModel>(c => c.ShooterHostDevice, value, c => c.Message);

                // A null shooter is stored as Guid.Empty, so the id never points to a stale
                // shooter.
                ShooterMatchHostDeviceId = value == null ? Guid.Empty : value.Id;
            }
        }

        public Guid ShooterMatchHostDeviceId
        {
            get { return GetValue<MatchEventHealed, Guid>(c => c.ShooterMatchHostDeviceId); }
            set { SetValue<MatchEventHealed, Guid>(c => c.ShooterMatchHostDeviceId, value); }
        }


        #endregion

        #region mappers 

        public override Data.MatchEvent ToMatchEvent()
        {
            return new TalroDor.Data.MatchEventHealed(this);
        }

        #endregion
    }

}
