using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Starts and stops a match on a given set of devices. A broadcast start reaches every device
    /// listening on the session; the other modes send to each device by address, so matches that
    /// run side by side (high volume play) start only their own devices. After the start the
    /// devices can be given the status report rate of the match.
    /// </summary>
    public class MatchStarterStopper : IDisposable
    {
        private readonly List<ILoadableDevice> _devices;
        private readonly short _sessionId;
        private readonly MatchStartMode _startMode;

        public MatchStarterStopper(IEnumerable<ILoadableDevice> devices, short? sessionId = null, MatchStartMode startMode = MatchStartMode.Individual)
        {
            _devices = devices.ToList();
            _sessionId = sessionId ?? MatchSetupViewModel.MatchSessionId;
            _startMode = startMode;
        }

        public bool SetStatusRateAfterStart { get; set; } = true;

        public int CountdownMilliseconds { get; set; }

        public int MinimumStatusRateMilliseconds { get; set; } = 1000;

        public int MaximumStatusRateMilliseconds { get; set; } = 3000;

        public bool IsStarted { get; private set; }

        public void StartMatch()
        {
            if (_startMode == MatchStartMode.Broadcast)
            {
                new ServerStartGame(_sessionId, CountdownMilliseconds).SendRepeated();
                if (SetStatusRateAfterStart)
                    new ServerSetStatus(_sessionId, (short)MinimumStatusRateMilliseconds, (short)MaximumStatusRateMilliseconds).Send();
            }
            else
            {
                foreach (var device in _devices)
                {
                    new ServerStartGame(device.ZigbeeAddress, CountdownMilliseconds) { SessionId = _sessionId }.Send();
                    if (SetStatusRateAfterStart)
                        new ServerSetStatus(device.ZigbeeAddress, _sessionId, (short)MinimumStatusRateMilliseconds, (short)MaximumStatusRateMilliseconds).Send();
                }
            }

            IsStarted = true;
        }

        /// <summary>
        /// Stops the devices. A cancelled start stops them even when the start has not been sent
        /// yet, since it may be on its way.
        /// </summary>
        public void StopMatch(bool isCancelled)
        {
            if (!IsStarted && !isCancelled) return;

            if (_startMode == MatchStartMode.Broadcast)
                new ServerStopGame(_sessionId).SendRepeated();
            else
                foreach (var device in _devices)
                    new ServerStopGame(device.ZigbeeAddress).Send();

            IsStarted = false;
        }

        public void Dispose()
        {
            _devices.Clear();
        }
    }
}
