using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Starts and stops a match by sending to each of its devices by address, so matches that run
    /// side by side (high volume) start and stop only their own devices. After the start each
    /// device can be given a status report rate of one to three seconds.
    /// </summary>
    public class MatchStarterStopper : IDisposable
    {
        private const short MinimumStatusRateMilliseconds = 1000;
        private const short MaximumStatusRateMilliseconds = 3000;

        private readonly List<ILoadableDevice> _devices;

        public MatchStarterStopper(IEnumerable<ILoadableDevice> devices)
        {
            _devices = devices.ToList();
        }

        public bool SetStatusRate { get; set; } = true;

        public int CountdownMilliseconds { get; set; }

        public void StartMatch()
        {
            foreach (var device in _devices)
            {
                new ServerStartGame(device.ZigbeeAddress, CountdownMilliseconds).Send();
                if (SetStatusRate)
                    new ServerSetStatus(device.ZigbeeAddress, MinimumStatusRateMilliseconds, MaximumStatusRateMilliseconds).Send();
            }
        }

        public void StopMatch()
        {
            foreach (var device in _devices)
                new ServerStopGame(device.ZigbeeAddress).Send();
        }

        public void Dispose()
        {
            _devices.Clear();
        }
    }
}
