using TalroDor.Common.Interfaces;
using TalroDor.Data;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// A (re)spawn event.
    /// </summary>
    public class MatchEventRespawn : MatchEventBase, IMatchEventRespawn
    {
        /// <summary>
        /// Constructor for hydrating.
        /// </summary>
        public MatchEventRespawn()
        {
            // Hydrated respawns show on the status pane, matching the true passed to the base by
            // the other constructor.
            DisplayOnStatus = true;
        }

        /// <summary>
        /// Constructor for a (re)spawn event.
        /// </summary>
        /// <param name="match">The match this is occuring in.</param>
        /// <param name="eventIndex">The event index in the list of events.</param>
        /// <param name="secondsFromStart">The amount of seconds from the match start.</param>
        /// <param name="hostDevice">The host device that respawned.</param>
        public MatchEventRespawn(MatchPageViewModel match, short eventIndex, short secondsFromStart, MatchHostDeviceViewModel hostDevice) :
            base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the message for the (re)spawn.
        /// </summary>
        public override string Message => HostDevice == null ? null : string.Format(DisplayResources.RespawnSummaryMessage, HostDevice.PlayerName);

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Applies the respawn to the host device.
        /// </summary>
        protected override void ExecuteAction()
        {
            // Only the device's state changes here; no notification or peer report is sent for a
            // respawn.
            HostDevice.MarkRespawned();
        }

        /// <summary>
        /// Returns data object for saving.
        /// </summary>
        /// <returns>The data object for saving.</returns>
        public override MatchEvent ToMatchEvent()
        {
            return new TalroDor.Data.MatchEventRespawn(this);
        }

        #endregion Protected Methods
    }
}
