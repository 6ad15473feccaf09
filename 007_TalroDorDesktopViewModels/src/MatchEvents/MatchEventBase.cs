using System;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// Base for one event of a running match (the twin of MatchEventBqBase). Execute runs the event
    /// at most once and logs its message; IsMatchingExecutedEvent pairs events with their
    /// counterparts after a reload.
    /// </summary>
    public abstract class MatchEventBase : BaseViewModel<MatchEventBase>, IMatchEvent
    {
        /// <summary>
        /// Constructor for hydrating.
        /// </summary>
        protected MatchEventBase()
        {
            Id = Guid.NewGuid();
            ShouldRecordEvent = true;
        }

        protected MatchEventBase(MatchHostDeviceViewModel hostDevice, MatchPageViewModel match, short eventIndex = 0, short secondsFromStart = 0, bool displayOnStatus = false) : this()
        {
            HostDevice = hostDevice;
            Match = match;
            EventIndex = eventIndex;
            SecondsFromStart = secondsFromStart;
            DisplayOnStatus = displayOnStatus;
        }

        public Guid Id { get; }

        public short EventIndex { get; }

        public short SecondsFromStart { get; }

        public MatchHostDeviceViewModel HostDevice { get; }

        public MatchPageViewModel Match { get; }

        public Guid MatchHostDeviceId => HostDevice?.Id ?? Guid.Empty;

        public string HostDeviceAddress => HostDevice?.ZigbeeAddress;

        public bool Executed { get; set; }

        public bool EventOccuredBeforeReload { get; set; }

        /// <summary>
        /// Whether the match log shows the message on the status pane too.
        /// </summary>
        public bool DisplayOnStatus { get; protected set; }

        /// <summary>
        /// Whether a live match keeps this event on the host device once it has run.
        /// </summary>
        public bool ShouldRecordEvent { get; protected set; }

        /// <summary>
        /// The message for the match log; null logs nothing.
        /// </summary>
        public abstract string Message { get; }

        protected abstract void ExecuteAction();

        public abstract MatchEvent ToMatchEvent();

        /// <summary>
        /// Executed is set before the action runs, so an event that throws is still treated as done
        /// and is not run again.
        /// </summary>
        public void Execute()
        {
            if (Executed)
                return;

            Executed = true;

            ExecuteAction();

            var message = Message;
            if (message != null)
                Match?.AddLog(new LogItemViewModel(TimeSpan.FromSeconds(SecondsFromStart), message), DisplayOnStatus);
        }

        /// <summary>
        /// Two events match when this one has run, did not occur before the reload, and both have
        /// the same index and the same host address.
        /// </summary>
        public virtual bool IsMatchingExecutedEvent(IMatchEvent matchEvent)
        {
            return Executed && !EventOccuredBeforeReload && EventIndex == matchEvent.EventIndex && HostDeviceAddress == matchEvent.HostDeviceAddress;
        }

        protected void GenerateShotNotification(MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice, DeviceType deviceType)
        {
            AddNotificationMessage(new NotificationKillMessageViewModel(shooterHostDevice, hostDevice, deviceType));
        }

        /// <summary>
        /// Tells the match that the shooter scored for the game mode, in the shooter's team colour.
        /// </summary>
        public void ScoreNotificationMessage(MatchHostDeviceViewModel shooter)
        {
            AddNotificationMessage(new ScoreNotificationMessageViewModel(shooter.PlayerName, shooter.Parent?.ColorBrush, shooter.GameModeType, shooter.WinningMode));
        }

        protected void AddNotificationMessage(INotificationMessage message)
        {
            Match?.AddNotification(message);
        }
    }
}
