using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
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
    /// This gets sent when someone is killed.
    /// </summary>
    public class MatchEventKilled : MatchEventBase, IMatchEventKilled
    {
        #region Public Methods

        /// <summary>
        /// Constructor for hydrating.
        /// </summary>
        public MatchEventKilled()
        {
            // Hydrated kills show on the status pane; the mapping constructors pass true to the
            // base for the same reason.
            DisplayOnStatus = true;
        }

        /// <summary>
        /// Constructor for mapping from a shot.
        /// </summary>
        /// <param name="matchPageViewModel">The match the event occured in.</param>
        /// <param name="matchEventShot">The match shot event that killed the player.</param>
        public MatchEventKilled(MatchPageViewModel matchPageViewModel, MatchEventShot matchEventShot) :
            this(matchPageViewModel, 0, matchEventShot.SecondsFromStart, matchEventShot.HitLocation, matchEventShot.ShooterDeviceType, matchEventShot.ShooterHostDevice, matchEventShot.HostDevice)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="match">The match that this event occured in.</param>
        /// <param name="eventIndex">The index of the event.</param>
        /// <param name="secondsFromStart">The amount of seconds since the match was started.</param>
        /// <param name="hitLocation">The hit location on the device.</param>
        /// <param name="shooterDeviceType">The device type that did the shooting.</param>
        /// <param name="shooterHostDevice">The match host device that did the killing.</param>
        /// <param name="hostDevice">The match host device that got killed.</param>
        public MatchEventKilled(MatchPageViewModel match, short eventIndex, short secondsFromStart, DeviceHitLocation hitLocation, DeviceType shooterDeviceType, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice) :
            base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
            ShooterHostDevice = shooterHostDevice;
            HitLocation = hitLocation;
            // Captured at construction, before ExecuteAction runs MarkKilled, so it keeps the
            // health the player had going into the killing hit.
            HealthBeforeDeath = hostDevice.CurrentHealth;
            ShooterDeviceType = shooterDeviceType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientHitEventContext">The event context for the client hit.</param>
        /// <param name="matchHostDeviceViewModel">The host device that got killed.</param>
        public MatchEventKilled(IClientHitEventContext clientHitEventContext, MatchHostDeviceViewModel matchHostDeviceViewModel) :
            this(clientHitEventContext.MatchPageViewModel, clientHitEventContext.EventIndex, clientHitEventContext.SecondsFromStart, clientHitEventContext.HitLocation, 
                clientHitEventContext.DeviceType, clientHitEventContext.ShooterHostDevice, matchHostDeviceViewModel)
        {
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Determines if the killer was an IR grenade.
        /// </summary>
        public bool IsShooterIrGrenade => ShooterDeviceType == DeviceType.IrGrenade;

        /// <summary>
        /// Determines if the shooter was also the victim (accidental kill).
        /// </summary>
        public bool IsShooterAlsoVictim => ShooterHostDevice != null && ShooterHostDevice == HostDevice;

        /// <summary>
        /// Gets the message for the kill.
        /// </summary>
        public override string Message
        {
            get
            {
                // A hydrated event may have no shooter or victim attached yet; null keeps the
                // status pane from showing a half-built line.
                if (HostDevice == null || ShooterHostDevice == null) return null;
                return string.Join(" ", ShooterHostDevice.PlayerName, DisplayResources.Killed, HostDevice.PlayerName, ":", HostDevice.GetHitLocation(HitLocation));
            }
        }

        /// <summary>
        /// Gets or sets the hit location that killed the player.
        /// </summary>
        public DeviceHitLocation HitLocation
        {
            get => GetValue<DeviceHitLocation>(expression => HitLocation);
            // Message depends on HitLocation, so the change notification names Message too and
            // bound views refresh the text.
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
        /// Gets or sets the shooter that did the killing.
        /// </summary>
        public MatchHostDeviceViewModel ShooterHostDevice
        {
            get => GetValue<MatchHostDeviceViewModel>(expression => ShooterHostDevice);
            set
            {
                // The Guid is kept in step with the view model so the saved event can still point
                // at the shooter when only the id is stored.
                SetValue(expression => ShooterHostDevice, value, expression => Message);
                // A null shooter clears the id rather than leaving the previous shooter's id
                // behind.
                ShooterMatchHostDeviceId = value?.Id;
            }
        }

        /// <summary>
        /// Gets or sets the amount of health before the death.
        /// </summary>
        public short HealthBeforeDeath
        {
            get => GetValue<short>(expression => HealthBeforeDeath);
            set => SetValue(expression => HealthBeforeDeath, value);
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
        /// Determines how to process a kill depending on if it is infected or not.
        /// </summary>
        protected override void ExecuteAction()
        {
            // Infected mode runs the normal kill itself and then adds its own scoring, so
            // ExecuteNormalKill must only run here when the match is not infected, or the kill
            // would count twice.
            if (!ExecuteInfectedKill())
            {
                ExecuteNormalKill();
            }
        }

        /// <summary>
        /// Executes a normal kill.
        /// </summary>
        private void ExecuteNormalKill()
        {
            // The victim is always marked killed, even when no shooter is known or a grenade did
            // it.
            HostDevice.MarkKilled();

            // A grenade kill gets only the "blown up" notice: no kill credit, shot notification or
            // peer report goes to the grenade's owner. With no shooter, everything below would
            // dereference null, so it stops here.
            if (AddedGrenadeNotifcation() || ShooterHostDevice == null) return;

            // A self-kill still produces a notification and peer report; it just earns no kill
            // credit.
            MarkKillIfShooterIsNotVicitm();
            GenerateShotNotification(ShooterHostDevice, HostDevice, ShooterDeviceType);
            SendPeerReportIfIsReportable();
        }

        /// <summary>
        /// Adds a grenade notification.
        /// </summary>
        /// <returns>Determines if a grenade notification was added.</returns>
        private bool AddedGrenadeNotifcation()
        {
            if (!IsShooterIrGrenade) return false;
            AddGrenadeNotifcation();
            return true;
        }

        /// <summary>
        /// Adds a grenade notification.
        /// </summary>
        private void AddGrenadeNotifcation()
        {
            var message = string.Join(" ", HostDevice.PlayerName, DisplayResources.GotBlownUp);
            // The notice takes the shooter's team colour when known and falls back to
            // TeamColor.None when the shooter or its team is missing.
            AddNotificationMessage(new MessageNotificationViewModel(message, ShooterHostDevice?.Parent?.TeamColor ?? TeamColor.None));
        }

        /// <summary>
        /// Marks a kill for the shooter if they are not the victim (accidental kill).
        /// </summary>
        private void MarkKillIfShooterIsNotVicitm()
        {
            if (IsShooterAlsoVictim) return;

            ShooterHostDevice.MarkKilledSomeone(HitLocation);
        }

        /// <summary>
        /// Determines if a peer report should be sent.
        /// </summary>
        private void SendPeerReportIfIsReportable()
        {
            // Only device types listed in PeerReportDeviceTypes get the report; others would have
            // nothing to receive it.
            if (!DeviceTypeExtensions.PeerReportDeviceTypes.Contains(ShooterHostDevice.DeviceType)) return;
            // Kills is read after MarkKilledSomeone has run, so the gear receives the updated
            // count, including this kill.
            new ServerHostPeerReportEvent(ShooterHostDevice.ZigbeeAddress, CommandEventType.HitKilled, (int)HostDevice.GunId, ShooterHostDevice.Kills, ShooterHostDevice.Hits, 0).Send();
        }

        /// <summary>
        /// Executes an infected kill, if this is an infected mode match.
        /// </summary>
        /// <returns>Determines if the event is infected.</returns>
        private bool ExecuteInfectedKill()
        {
            // Any score view model other than the infected one falls through to a normal kill.
            var matchInfected = Match.ScoreViewModel as MatchScoreInfectedViewModel;
            if (matchInfected == null) return false;

            ExecuteNormalKill();
            // Runs after the normal kill, so the infected scoring sees the victim already marked
            // killed. The shooter may be null here and is passed on as is.
            matchInfected.PlayerKilled(ShooterHostDevice, HostDevice);
            return true;
        }

        /// <summary>
        /// Returns data object for saving.
        /// </summary>
        /// <returns>The data object for saving.</returns>
        public override MatchEvent ToMatchEvent()
        {
            return new TalroDor.Data.MatchEventKilled(this);
        }

        #endregion Public Methods
    }
}
