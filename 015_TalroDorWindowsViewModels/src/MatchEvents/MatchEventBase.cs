using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    /// <summary>
    /// Base for one event of a match page. Execute runs the event once and logs its message on the
    /// match; Unexecute reverses it for a replay. The lines an event writes into a player's log are
    /// kept so that undoing the event removes them again.
    /// </summary>
    public abstract class MatchEventBase : BaseViewModel<MatchEventBase>, IMatchEvent
    {
        private readonly Dictionary<MatchHostDeviceViewModel, LogItemViewModel> _hostDeviceLogs = new Dictionary<MatchHostDeviceViewModel, LogItemViewModel>();
        private LogItemViewModel _matchLog;
        private INotificationMessage _notification;
        private Guid _matchHostDeviceId;
        private string _hostDeviceAddress;

        /// <summary>
        /// Constructor for hydrating.
        /// </summary>
        protected MatchEventBase()
        {
            Id = Guid.NewGuid();
            ShouldRecordEvent = true;
        }

        protected MatchEventBase(MatchHostDeviceViewModel hostDevice, MatchPageViewModel match, short eventIndex = 0, short secondsFromStart = 0, bool displayOnStatus = false)
            : this()
        {
            HostDevice = hostDevice;
            Match = match;
            EventIndex = eventIndex;
            SecondsFromStart = secondsFromStart;
            DisplayOnStatus = displayOnStatus;
        }

        /// <summary>
        /// Rebuilds a stored event; HostDevice and Match stay null until SetMatchViewModel.
        /// </summary>
        protected MatchEventBase(TalroDor.Common.Interfaces.IMatchEvent matchEvent)
            : this()
        {
            Id = matchEvent.Id;
            EventIndex = matchEvent.EventIndex;
            SecondsFromStart = matchEvent.SecondsFromStart;
            EventOccuredBeforeReload = matchEvent.EventOccuredBeforeReload;
            _matchHostDeviceId = matchEvent.MatchHostDeviceId;
            _hostDeviceAddress = matchEvent.HostDeviceAddress;
        }

        public Guid Id { get; private set; }

        public short EventIndex { get; private set; }

        public short SecondsFromStart { get; private set; }

        public MatchHostDeviceViewModel HostDevice { get; protected set; }

        public MatchPageViewModel Match { get; private set; }

        public Guid MatchHostDeviceId => HostDevice?.Id ?? _matchHostDeviceId;

        public string HostDeviceAddress => HostDevice?.ZigbeeAddress ?? _hostDeviceAddress;

        public bool Executed { get; set; }

        public bool EventOccuredBeforeReload { get; set; }

        /// <summary>
        /// Whether the match log shows the message on the status pane too.
        /// </summary>
        public bool DisplayOnStatus { get; protected set; }

        /// <summary>
        /// Whether a live match keeps this event once it has run.
        /// </summary>
        public bool ShouldRecordEvent { get; protected set; }

        /// <summary>
        /// The message for the match log; null logs nothing.
        /// </summary>
        public abstract string Message { get; }

        protected abstract void ExecuteAction();

        protected abstract void UnexecuteAction();

        /// <summary>
        /// Executed is set before the action runs, so an event that throws is not run again.
        /// </summary>
        public void Execute()
        {
            if (Executed)
                return;

            Executed = true;

            ExecuteAction();

            var message = Message;
            if (message != null && Match != null)
            {
                _matchLog = new LogItemViewModel(TimeSpan.FromSeconds(SecondsFromStart), message);
                Match.AddLog(_matchLog, DisplayOnStatus);
            }
        }

        public void Unexecute()
        {
            if (!Executed)
                return;

            Executed = false;

            UnexecuteAction();

            if (_matchLog != null)
            {
                Match?.RemoveLog(_matchLog);
                _matchLog = null;
            }
        }

        /// <summary>
        /// Resolves the host device of a rebuilt event among the match's team devices.
        /// </summary>
        public virtual void SetMatchViewModel(MatchPageViewModel match)
        {
            Match = match;
            HostDevice = match.TeamHostDevices.FirstOrDefault(x => x.Id == _matchHostDeviceId) ?? HostDevice;
        }

        /// <summary>
        /// Two events match when this one has run, did not occur before the reload, and both have
        /// the same index and the same host address.
        /// </summary>
        public virtual bool IsMatchingExecutedEvent(IMatchEvent matchEvent)
        {
            return Executed && !EventOccuredBeforeReload && EventIndex == matchEvent.EventIndex && HostDeviceAddress == matchEvent.HostDeviceAddress;
        }

        /// <summary>
        /// Shows the scoring player's name in the team colour on the match's notifications.
        /// </summary>
        public void ScoreNotificationMessage(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            AddNotification(new ScoreNotificationMessageViewModel(matchHostDeviceViewModel.PlayerName, matchHostDeviceViewModel.Parent.ColorBrush, Match?.GameModeType ?? default(GameModeType)));
        }

        protected void AddHostDeviceLog(MatchHostDeviceViewModel hostDevice, string message)
        {
            AddHostDeviceLog(hostDevice, new LogItemViewModel(TimeSpan.FromSeconds(SecondsFromStart), message));
        }

        protected void RemoveHostDeviceLog(MatchHostDeviceViewModel hostDevice)
        {
            if (hostDevice != null && _hostDeviceLogs.TryGetValue(hostDevice, out var logItem))
            {
                hostDevice.PlayerLog.RemoveLog(logItem);
                _hostDeviceLogs.Remove(hostDevice);
            }
        }

        /// <summary>
        /// Logs on the device that was hit: the message, then the shooter's name in its team colour
        /// and where the hit landed.
        /// </summary>
        protected void GenerateShotByMessage(string message, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice, DeviceHitLocation hitLocation)
        {
            AddHostDeviceLog(hostDevice, new LogItemViewModel(TimeSpan.FromSeconds(SecondsFromStart), message, shooterHostDevice.PlayerName, hostDevice.GetHitLocation(hitLocation), shooterHostDevice.Parent.ColorBrush));
        }

        /// <summary>
        /// Logs on the shooter: the message, then the name of the device it hit in that device's
        /// team colour and where the hit landed.
        /// </summary>
        protected void GenerateShotMessage(string message, MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice, DeviceHitLocation hitLocation)
        {
            AddHostDeviceLog(shooterHostDevice, new LogItemViewModel(TimeSpan.FromSeconds(SecondsFromStart), message, hostDevice.PlayerName, hostDevice.GetHitLocation(hitLocation), hostDevice.Parent.ColorBrush));
        }

        protected void GenerateShotNotification(MatchHostDeviceViewModel shooterHostDevice, MatchHostDeviceViewModel hostDevice, DeviceType deviceType)
        {
            AddNotification(new NotificationKillMessageViewModel(shooterHostDevice, hostDevice, deviceType));
        }

        /// <summary>
        /// The last notification this event showed is kept, so that undoing the event takes it away.
        /// </summary>
        private void AddNotification(INotificationMessage notification)
        {
            if (Match == null)
                return;

            _notification = notification;
            Match.AddNotification(notification);
        }

        protected void RemoveNotification()
        {
            if (_notification != null)
            {
                Match?.RemoveNotification(_notification);
                _notification = null;
            }
        }

        private void AddHostDeviceLog(MatchHostDeviceViewModel hostDevice, LogItemViewModel logItem)
        {
            if (hostDevice == null)
                return;

            hostDevice.UpdatePlayerLog(logItem);
            _hostDeviceLogs[hostDevice] = logItem;
        }
    }
}
