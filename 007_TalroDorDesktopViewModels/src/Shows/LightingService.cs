/*
 * Discovers lighting controllers and keeps the results of the latest search. It holds one
 * LightingControllerClient as the connected controller and forwards commands to it. The connected
 * controller's MAC address is saved through the system information service. After each discovery,
 * the saved MAC is looked up in the new results and connected on a thread-pool thread. Connecting
 * a controller saves its MAC; disconnecting clears it. The public constants are placeholder tokens
 * that show events substitute into lighting commands and sound paths. ShowPreviewDefaults pairs
 * each token with a label, a sample value and a format code.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public class LightingService : ILightingService
    {
        private readonly ISystemInformationService _systemInformationService;
        private readonly LightingControllerFinder _controllerFinder;
        /// <summary>
        /// The same port number the client connects to, kept as text for display.
        /// </summary>
        public static string LightingControllerPortDisplay = LightingControllerClient.Port.ToString();
        /// <summary>
        /// Tokens are lower case because MatchShowEvent lowercases the whole command before
        /// searching for them. No token is contained inside another.
        /// </summary>
        public const string CommandWinningTeamName = "%winningteamname%";
        public const string CommandWinningTeamColor = "%winningteamcolor%";
        public const string CommandWinningTeamColorRgb = "%winningrgbteamcolor%";
        public const string CommandShowName = "%showname%";
        public const string CommandTeamName = "%teamname%";
        public const string CommandTeamColor = "%teamcolor%";
        public const string CommandTeamColorRgb = "%rgbteamcolor%";
        public const string CommandSecondsRemaining = "%secondsremaining%";
        public const string CommandSecondsElapsed = "%secondselapsed%";
        public const string CommandDeviceName = "%devicename%";

        /// <summary>
        /// MosaicVariableType is a format code in the form GetVarString in MatchShowEvent parses:
        /// &lt;4d&gt; is a four-character zero-padded number, &lt;s&gt; a string, and
        /// &lt;2x&gt;&lt;2x&gt;&lt;2x&gt; three two-character parts, as in the sample FF0000.
        /// </summary>
        public static List<ShowPreviewDefault> ShowPreviewDefaults = new()
        {
            new() { Name = CommandShowName, Description = "Show Name", Value = "Show 01", MosaicVariableType = "<s>" },
            new() { Name = CommandTeamColor, Description = "Team Color", Value = "red", MosaicVariableType = "<s>" },
            new() { Name = CommandTeamColorRgb, Description = "RGB Team Color", Value = "FF0000", MosaicVariableType = "<2x><2x><2x>" },
            new() { Name = CommandTeamName, Description = "Team Name", Value = "alpha", MosaicVariableType = "<s>" },
            new() { Name = CommandSecondsRemaining, Description = "Seconds Remaining", Value = "0010", MosaicVariableType = "<4d>" },
            new() { Name = CommandSecondsElapsed, Description = "Seconds Elapsed", Value = "0010", MosaicVariableType = "<4d>" },
            new() { Name = CommandDeviceName, Description = "Device Name", Value= "Device1", MosaicVariableType = "<s>" },
            new() { Name = CommandWinningTeamColor, Description = "Winning Team Color", Value = "red", MosaicVariableType = "<s>" },
            new() { Name = CommandWinningTeamColorRgb, Description = "Winning RGB Team Color", Value = "FF0000", MosaicVariableType = "<2x><2x><2x>" },
            new() { Name = CommandWinningTeamName, Description = "Winning Team Name", Value = "bravo", MosaicVariableType = "<s>" }
        };

        /// <summary>
        /// Resolves the system information service from Container.
        /// </summary>
        public LightingService() : this(Container.GetObject<ISystemInformationService>()) { }

        /// <summary>
        /// Results of the most recent FindDevices call. ConnectController looks MAC addresses up
        /// only here, so a controller must be discovered before it can be connected.
        /// </summary>
        private readonly List<ILightingDeviceFindResult> _controllerFindResults = new List<ILightingDeviceFindResult>();
        /// <summary>
        /// The only client commands go to. While it is null, both SendCommand overloads drop the
        /// command.
        /// </summary>
        private LightingControllerClient _connectedClient;

        public LightingService(ISystemInformationService systemInformationService)
        {
            _systemInformationService = systemInformationService;
            _controllerFinder = new LightingControllerFinder();
        }
        

        public string ConnectedMacAddress => _connectedClient?.MacAddress;

        public bool IsConnected => _connectedClient?.IsConnected ?? false;

        /// <summary>
        /// Replaces the stored results with this discovery's results. It then queues an attempt to
        /// reconnect the saved controller and returns without waiting for that attempt.
        /// </summary>
        public async Task<IEnumerable<ILightingDeviceFindResult>> FindDevices(string manualIpAddress)
        {
            var controllers = (await _controllerFinder.FindDevices(manualIpAddress)).ToList();
            _controllerFindResults.ClearAndAddRange(controllers);
            ConnectSavedController();
            return controllers;
        }

        public void SendCommand(string command)
        {
            _connectedClient?.SendCommand(command);
        }

        public void SendCommand(byte[] command)
        {
            _connectedClient?.SendCommand(command);
        }

        private void ConnectSavedController()
        {
            // Nothing to do when a client is already connected, or when discovery found no
            // controllers to match against.
            if (IsConnected
                || _controllerFindResults.Count == 0) return;
            // Runs on the thread pool, so FindDevices does not wait for the settings read or the
            // blocking TCP connect.
            ThreadPool.QueueUserWorkItem(t =>
            {
                var sysInfo = _systemInformationService.GetSystemInformation();
                // Stops when no MAC is saved, or when the saved MAC is already the current
                // client's.
                if (string.IsNullOrWhiteSpace(sysInfo.LightingControllerMacAddress)
                    || sysInfo.LightingControllerMacAddress == ConnectedMacAddress) return;
                var savedController = _controllerFindResults.FirstOrDefault(x => x.MacAddress == sysInfo.LightingControllerMacAddress);
                if (savedController is not null) ConnectController(savedController);
            });
        }

        /// <summary>
        /// Looks up the MAC in the latest results. An unknown MAC yields null, which makes the
        /// private overload return false.
        /// </summary>
        public bool ConnectController(string macAddress)
        {
            var newController = _controllerFindResults.FirstOrDefault(x => x.MacAddress == macAddress);
            return ConnectController(newController);
        }

        /// <summary>
        /// Builds a fresh client and connects it. Only on success does it become the current client
        /// and get its MAC saved. On failure the previous client stays current.
        /// </summary>
        private bool ConnectController(ILightingDeviceFindResult controllerFindResult)
        {
            if (controllerFindResult is null) return false;
            var controllerClient = new LightingControllerClient(controllerFindResult.MacAddress, controllerFindResult.IpAddress);
            var isConnected = controllerClient.Connect();
            if (isConnected)
            {
                _connectedClient = controllerClient;
                UpdateSavedController(controllerClient.MacAddress);
            }
            return isConnected;
        }

        /// <summary>
        /// Clearing the saved MAC means the next discovery's ConnectSavedController stops at its
        /// whitespace check instead of reconnecting.
        /// </summary>
        public void DisconnectController()
        {
            _connectedClient?.Disconnect();
            _connectedClient = null;
            UpdateSavedController(null);
        }

        /// <summary>
        /// Reads the system information, sets the MAC (null clears it) and saves it, all on a
        /// thread-pool thread, so the caller returns before the save finishes.
        /// </summary>
        private void UpdateSavedController(string macAddress)
        {
            ThreadPool.QueueUserWorkItem(t =>
            {
                var sysInfo = _systemInformationService.GetSystemInformation();
                sysInfo.LightingControllerMacAddress = macAddress;
                _systemInformationService.SaveSystemInformation(sysInfo);
            });
        }
    }
}
