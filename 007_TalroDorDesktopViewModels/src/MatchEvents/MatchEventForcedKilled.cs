/*
 * Records a player being forcibly killed during a match and applies it to the live match state.
 * The main constructor records the device's current health before anything else changes it. When
 * the base class runs ExecuteAction, the device is marked killed and a shot notification is raised
 * with no shooter. ToMatchEvent turns this view model into the stored data form, passing itself to
 * it.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Utility;
using MatchEvent = TalroDor.Data.MatchEvent;
using MatchEventForcedKilledOption = TalroDor.Data.MatchEventForcedKilled;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    public class MatchEventForcedKilled : MatchEventBase, TalroDor.Common.Interfaces.IMatchEventForcedKilled
    {
        #region constructors

        /// <summary>
        /// Parameterless form, which leaves HostDevice and Match unset; it only makes sure the
        /// event is shown on the status display.
        /// </summary>
        public MatchEventForcedKilled()
        {
            DisplayOnStatus = true;
        }

        public MatchEventForcedKilled(MatchPageViewModel match, short eventIndex, short secondsFromStart, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
            // Taken here, at construction, so it keeps the health the device had before
            // ExecuteAction marks it killed.
            HealthBeforeDeath = hostDevice.CurrentHealth;
        }

        /// <summary>
        /// Shortcut that uses event index 0 and the match's total duration in seconds as the time
        /// from start.
        /// </summary>
        public MatchEventForcedKilled(MatchPageViewModel matchSetupViewModel, MatchHostDeviceViewModel matchHostDeviceViewModel)
            : this(matchSetupViewModel, 0, (short)matchSetupViewModel.TotalMatchDurationSeconds, matchHostDeviceViewModel)
        {

        }

        #endregion

        #region properties 

        /// <summary>
        /// Returns null, not a formatted string, while no host device is attached.
        /// </summary>
        public override string Message => HostDevice == null
                ? null
                : string.Format(DisplayResources.ControllerKilledSummaryMessage, HostDevice.PlayerName);

        public short HealthBeforeDeath
        {
            get { return GetValue<MatchEventForcedKilled, short>(c => c.HealthBeforeDeath); }
            set { SetValue<MatchEventForcedKilled, short>(c => c.HealthBeforeDeath, value); }
        }

        #endregion

        #region methods 

        protected override void ExecuteAction()
        {
            HostDevice.MarkKilled();

            // Passes no shooter and the HuntServer device type, so the death is not credited to
            // any player.
            GenerateShotNotification(null, HostDevice, DeviceType.HuntServer);
        }

        #endregion

        #region mappers

        public override MatchEvent ToMatchEvent()
        {
            return new MatchEventForcedKilledOption(this);
        }
        #endregion
    }
}
