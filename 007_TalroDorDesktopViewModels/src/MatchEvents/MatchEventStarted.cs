using TalroDor.Common.Interfaces;
using TalroDor.Data;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// This event gets executed when a player has started.
    /// </summary>
    public class MatchEventStarted : MatchEventBase, IMatchEventStarted
    {
        #region Public Methods

        /// <summary>
        /// Constructor for hydrating a started event.
        /// </summary>
        public MatchEventStarted()
        {
        }

        /// <summary>
        /// Constructor for instantiating a started event.
        /// </summary>
        /// <param name="match">The match the started event is happening in.</param>
        /// <param name="eventIndex">The unique index of event for this match.</param>
        /// <param name="secondsFromStart">The amount of seconds from the start of the match.</param>
        /// <param name="hostDevice">The match host device that started in the match.</param>
        public MatchEventStarted(MatchPageViewModel match, short eventIndex, short secondsFromStart, MatchHostDeviceViewModel hostDevice) :
            base(hostDevice, match, eventIndex, secondsFromStart)
        {
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Get the message for this notification event.
        /// </summary>
        public override string Message => HostDevice == null ? null : string.Format(DisplayResources.StartedSummaryMessage, HostDevice.PlayerName);

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Doesn't do anything since there is no action to take against the host device.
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
            // Start events are saved but, unlike stops and kills, are not flagged for the status
            // pane.
            return new TalroDor.Data.MatchEventStarted(this);
        }

        #endregion Protected Methods
    }
}
