using TalroDor.Common.Interfaces;
using TalroDor.Data;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// This event gets created when a player has stopped.
    /// </summary>
    public class MatchEventStopped : MatchEventBase, IMatchEventStopped
    {
        #region Public Methods

        /// <summary>
        /// Constructor for hydrated a stopped event.
        /// </summary>
        public MatchEventStopped()
        {
            // Hydrated stops show on the status pane, matching the true passed to the base by the
            // other constructor.
            DisplayOnStatus = true;
        }

        /// <summary>
        /// Constructor for creating a stopped event.
        /// </summary>
        /// <param name="match">The match that the stop is happening in.</param>
        /// <param name="eventIndex">The event index.</param>
        /// <param name="secondsFromStart">The amount of seconds from the start of the match.</param>
        /// <param name="hostDevice">The host device that stopped.</param>
        public MatchEventStopped(MatchPageViewModel match, short eventIndex, short secondsFromStart, MatchHostDeviceViewModel hostDevice) :
            base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the message for the stopped event.
        /// </summary>
        public override string Message => HostDevice == null ? null : string.Format(DisplayResources.StoppedSummaryMessage, HostDevice.PlayerName);

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Does nothing on the host device since a player only stops when there is a winner.
        /// </summary>
        protected override void ExecuteAction()
        {
        }
        /// <summary>
        /// Returns data object for saving.
        /// </summary>
        /// <returns>The data object for saving.</returns>
        public override MatchEvent ToMatchEvent()
        {
            return new TalroDor.Data.MatchEventStopped(this);
        }

        #endregion Protected Methods
    }
}
