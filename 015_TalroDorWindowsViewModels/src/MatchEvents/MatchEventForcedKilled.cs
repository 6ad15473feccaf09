using TalroDor.Common.Interfaces;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    /// <summary>
    /// A kill that the game itself gives a device (no shooter): a live match sends the device the
    /// kill; undoing it gives the device back its health.
    /// </summary>
    public class MatchEventForcedKilled : MatchEventBase, IMatchEventForcedKilled
    {
        public MatchEventForcedKilled(MatchPageViewModel match, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, 0, (short)(match.Duration - match.TimeRemaining).TotalSeconds, true)
        {
        }

        public short HealthBeforeDeath { get; private set; }

        public override string Message => $"{HostDevice.PlayerName}: {DisplayResources.ControllerKilledSummaryMessage}";

        protected override void ExecuteAction()
        {
            HealthBeforeDeath = HostDevice.CurrentHealth;
            if (Match.IsLiveMatch)
                HostDevice.Kill();
            HostDevice.MarkKilled();
        }

        protected override void UnexecuteAction()
        {
            HostDevice.UndoKilled(HealthBeforeDeath);
        }
    }
}
