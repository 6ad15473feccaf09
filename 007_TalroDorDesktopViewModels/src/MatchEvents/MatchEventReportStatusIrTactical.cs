using TalroDor.Common.Interfaces;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// Everytime the equipment sends an update, we process it using this event.
    /// </summary>
    public class MatchEventReportStatusIrTactical : MatchEventBase, IMatchEventReportStatusIrTactical
    {
        #region Private Data Members

        /// <summary>
        /// Contains the client status received from the headband.
        /// </summary>
        private readonly ClientIrTacticalStatus _clientIrTacticalStatus;

        #endregion Private Data Members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="match">Our match.</param>
        /// <param name="secondsFromStart">Our seconds from start.</param>
        /// <param name="hostDevice">Our host device.</param>
        /// <param name="clientIrTacticalStatus">Our client status.</param>
        public MatchEventReportStatusIrTactical(MatchPageViewModel match, short secondsFromStart, MatchHostDeviceViewModel hostDevice, ClientIrTacticalStatus clientIrTacticalStatus) :
            base(hostDevice, match, secondsFromStart: secondsFromStart)
        {
            // The status is held, not copied into properties, so every getter reads the live
            // report fields.
            _clientIrTacticalStatus = clientIrTacticalStatus;
            // Status reports are frequent telemetry; they are never saved, which matches
            // ToMatchEvent returning null.
            ShouldRecordEvent = false;
        }

        #region Public Properties

        /// <summary>
        /// Determines if this headband has an error which means that it's missing a piece of equipment to complete a game.
        /// </summary>
        public bool HeadbandError => _clientIrTacticalStatus.SyncedHeadbandComsDown;

        /// <summary>
        /// Determines if this bandolier has an error which means that it's missing a piece of equipment to complete a game.
        /// </summary>
        public bool BandolierError => _clientIrTacticalStatus.SyncedBandolierComsDown;

        /// <summary>
        /// Gets the player's health.
        /// </summary>
        public short Health => _clientIrTacticalStatus.Health;

        /// <summary>
        /// Gets the player's heartrate.
        /// </summary>
        public short HeartRate => _clientIrTacticalStatus.HeartRate;

        /// <summary>
        /// Returns all the devices for this bandolier.
        /// </summary>
        public IEnumerable<IMatchDeviceStatus> MatchDeviceStatuses => _clientIrTacticalStatus.Devices.Select(x => new MatchDeviceStatus(x));

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the message for log output.
        /// </summary>
        public override string Message => null;

        /// <summary>
        /// Determines if two match events are the same.
        /// </summary>
        /// <param name="matchEvent">The other event to compare to.</param>
        /// <returns>Determines if the two match events are the same.</returns>
        public override bool IsMatchingExecutedEvent(IMatchEvent matchEvent)
        {
            // Always false, so no status report is ever treated as a duplicate of one already
            // executed; each one is applied.
            return false;
        }

        /// <summary>
        /// Returns data object for saving.
        /// </summary>
        /// <returns>The data object for saving.</returns>
        public override TalroDor.Data.MatchEvent ToMatchEvent()
        {
            // Nothing to persist; ShouldRecordEvent is already false for this event.
            return null;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Updates the host device's status with this report.
        /// </summary>
        protected override void ExecuteAction()
        {
            // Passes the whole event so the device can read health, heart rate, headband and
            // bandolier errors and per-device statuses in one call.
            HostDevice.UpdateStatus(this);
        }

        #endregion Protected Methods
    }
}
