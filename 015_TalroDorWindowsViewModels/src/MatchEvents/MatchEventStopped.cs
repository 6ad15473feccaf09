/*
 * Records a device reporting that it stopped, and works the same way as the started event.
 * Executing it logs the stopped text on the host device, undoing it removes that entry, and
 * Message names the player or is null when there is no host device.
 */
using System;
using PelbeNo.Common.Languages;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    public class MatchEventStopped : MatchEventBase, IMatchEventStopped
    {
        #region Constructors

        public MatchEventStopped()
            : base()
        {
            // Parameterless construction sets DisplayOnStatus directly, while the full constructor
            // instead passes true as the base constructor's extra argument.
            DisplayOnStatus = true;
        }

        public MatchEventStopped(MatchPageViewModel match, Int16 eventIndex, Int16 secondsFromStart, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, true)
        {

        }

        public MatchEventStopped(IMatchEventStopped matchEvent)
            : base(matchEvent)
        {

        }

        #endregion

        public override String Message
        {
            get
            {
                if (HostDevice != null)
                    return String.Format(DisplayResources.StoppedSummaryMessage, HostDevice.PlayerName);
                else
                    return null;
            }
        }

        protected override void ExecuteAction()
        {
            String message = String.Format(DisplayResources.StoppedMessage);

            AddHostDeviceLog(HostDevice, message);
        }

        protected override void UnexecuteAction()
        {
            RemoveHostDeviceLog(HostDevice);
        }
    }
}
