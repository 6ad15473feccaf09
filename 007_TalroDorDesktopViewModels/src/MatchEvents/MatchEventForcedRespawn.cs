/*
 * Applies a forced respawn of one player's device to the live match. ExecuteAction picks one of
 * two paths, based on the runtime type of the match's score view model. For an infected score it
 * respawns the device and then tells the score that the server respawned this player. For any
 * other score it only marks the device respawned. The message and the stored data form follow the
 * same pattern as the other match events.
 */
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    public class MatchEventForcedRespawn : MatchEventBase, TalroDor.Common.Interfaces.IMatchEventForcedRespawn
    {
        #region constructors

        public MatchEventForcedRespawn()
        {
            DisplayOnStatus = true;
        }

        public MatchEventForcedRespawn(MatchPageViewModel match, short eventIndex, short secondsFromStart, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, true)
        { }

        #endregion

        #region properties 

        public override string Message => HostDevice == null
                ? null
                : string.Format(DisplayResources.ControllerRespawnSummaryMessage, HostDevice.PlayerName);

        #endregion

        #region methods 

        protected override void ExecuteAction()
        {
            // The infected path does the respawn itself and returns true, so the device is marked
            // respawned once whichever path runs.
            if (ExecuteInfectedForcedRespawn())
                return;

            ExecuteNormalForcedRespawn();
        }

        #endregion

        #region mappers

        public override Data.MatchEvent ToMatchEvent()
        {
            return new Data.MatchEventForcedRespawn(this);
        }
        #endregion

        private void ExecuteNormalForcedRespawn()
        {
            HostDevice.MarkRespawned();
        }

        /// <summary>
        /// Returns false, with no side effects, when the score view model is not the infected kind.
        /// </summary>
        private bool ExecuteInfectedForcedRespawn()
        {
            var infectedScore = Match.ScoreViewModel as TalroDor.Desktop.ViewModels.MatchScoreInfectedViewModel;
            if (infectedScore == null)
                return false;

            // The device is marked respawned first, so the score update below sees it already
            // alive.
            ExecuteNormalForcedRespawn();
            // The score notification goes through UiThread.Invoke instead of being called directly
            // on this thread.
            UiThread.Invoke(() => infectedScore.PlayerServerRespawned(HostDevice));

            return true;
        }

    }

}
