/*
 * Records a device reporting that it started, as a match event. Executing it adds the started text
 * as a log entry on the host device, and undoing it removes that device's entry. Message gives a
 * summary naming the player, or null while no host device is set.
 */
using System;
using PelbeNo.Common.Languages;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    public class MatchEventStarted : MatchEventBase, IMatchEventStarted
    {
        #region Constructors

        public MatchEventStarted()
            : base()
        {

        }

        public MatchEventStarted(MatchPageViewModel match, Int16 eventIndex, Int16 secondsFromStart, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart)
        {

        }

        public MatchEventStarted(IMatchEventStarted matchEvent)
            : base(matchEvent)
        {

        }
        #endregion

        public override String Message
        {
            get
            {
                if (HostDevice != null)
                    return String.Format(DisplayResources.StartedSummaryMessage, HostDevice.PlayerName);
                else
                    return null;
            }
        }

        protected override void ExecuteAction()
        {
            // The resource text is used as it stands and is passed as the highlighted part of the
            // device's log entry.
            String highlightMessage = String.Format(DisplayResources.StartedMessage);

            AddHostDeviceLog(HostDevice, highlightMessage);
        }

        protected override void UnexecuteAction()
        {
            RemoveHostDeviceLog(HostDevice);
        }
    }
}
