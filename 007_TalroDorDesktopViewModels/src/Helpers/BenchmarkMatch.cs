/*
 * Records timing and send/receive counts for one match load, taking a snapshot of the mission
 * name, session, team names and team host devices when it is constructed. AddStep opens a new
 * BenchmarkStep, makes it current and tells every device to start the same step. CountSend and
 * CountReceive then credit the current step and the device whose ZigbeeAddress matches. AddStep
 * must run before either counter, since both dereference CurrentStep. The match totals skip steps
 * flagged IsBroadcast.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    /// <summary>
    /// This class is used to capture benchmark information gathered while loading a match.
    /// </summary>
    public class BenchmarkMatch
    {
        public const string Separator = " | ";
        /// <summary>
        /// Static, so the numbering of unnamed steps continues across every BenchmarkMatch in the
        /// process, e.g. UNKNOWN 0, then UNKNOWN 1.
        /// </summary>
        private static int _unknownCount = 0;

        public BenchmarkMatch(MatchSetupViewModel matchSetup)
        {
            Name = matchSetup.SelectedMission.Name;
            // A null SelectedSession leaves both session fields as empty strings, but
            // SelectedMission has no such guard.
            FacilitySessionId = matchSetup.SelectedSession?.FacilitySessionId.ToString() ?? string.Empty;
            FacilitySessionName = matchSetup.SelectedSession?.Name ?? string.Empty;
            Teams = string.Join(Separator, matchSetup.SelectedMission.Teams.Select(x => x.Name));
            // Device info is built once here from a materialized list, so devices added to
            // TeamHostDevices later are not tracked.
            Devices = matchSetup.TeamHostDevices.Select(d => new BenchmarkDeviceInfo(d.DeviceId, d.DeviceName, d.DeviceType, d.ZigbeeAddress, d.DeviceConnectionStatus)).ToList();
            Steps = new List<BenchmarkStep>();
            LoadStarted = DateTime.Now;
        }

        public string Name { get; set; }
        public string FacilitySessionId { get; set; }
        public string FacilitySessionName { get; set; }
        public string Teams { get; }
        public DateTime LoadStarted { get; set; }
        public DateTime LoadFinished { get; set; }
        public TimeSpan LoadDuration => LoadFinished - LoadStarted;
        public List<BenchmarkDeviceInfo> Devices { get; }
        public List<BenchmarkStep> Steps { get; }

        /// <summary>
        /// Total sends done (excluding broadcast steps)
        /// </summary>
        public int Sends => Steps.Where(x => !x.IsBroadcast).Sum(x => x.Sends);

        /// <summary>
        /// Total receives done (excluding broadcast steps)
        /// </summary>
        public int Receives => Steps.Where(x => !x.IsBroadcast).Sum(x => x.Receives);

        /// <summary>
        /// Percentage of receives to sends
        /// </summary>
        public double ReceivePercentage => (double)Receives / Sends;

        public BenchmarkStep CurrentStep { get; private set; }

        public void AddStep(string stepName)
        {
            if (stepName == null)
                stepName = $"UNKNOWN {_unknownCount++}";
                
            // A VerifyBroadcast step gets a separate broadcast step added just before it, so sends
            // made during verification can be tallied apart and kept out of Sends and Receives.
            if (stepName.ToChainLinkType() == ChainLinkTypes.VerifyBroadcast)
                Steps.Add(new BenchmarkStep(ChainLinkTypes.BroadcastIds.GetDisplayName()) { IsBroadcast = true });
            var step = new BenchmarkStep(stepName);
            CurrentStep = step;
            Steps.Add(CurrentStep);
 
            foreach (var device in Devices)
                device.StartStep(stepName);
        }

        public void CountSend(ISerialCommand command)
        {
            // Sends to this fixed address while the current step is VerifyBroadcast go to the
            // earliest IsBroadcast step. Every other send counts on the current step, even when no
            // device matches the address.
            if (command.DestinationAddress == "000000000000FFFF" && CurrentStep.ChainLink == ChainLinkTypes.VerifyBroadcast)
            {
                var target = Steps.First(x => x.IsBroadcast);
                target.Sends++;
            }
            else
            {
                CurrentStep.Sends++;
            }

            var toDevice = GetMatchDevice(command.DestinationAddress);
            if (toDevice == null)
                return;

            toDevice.CountSend(CurrentStep.Name);
        }

        public void CountReceive(string address)
        {
            var fromDevice = GetMatchDevice(address);
            // Receives from an address with no matching device are dropped entirely, without
            // touching the step total.
            if (fromDevice == null)
                return;
            fromDevice.CountReceive(CurrentStep.Name);
            CurrentStep.Receives++;
        }

        /// <summary>
        /// Retrieves the match device for a given address
        /// </summary>
        private BenchmarkDeviceInfo GetMatchDevice(string address)
        {
            return Devices.FirstOrDefault(d => d.ZigbeeAddress == address);
        }

    }
}
