/*
 * Lighting controller access: FindDevices searches asynchronously with an optional manual IP
 * address, ConnectController takes a MAC address and returns a bool, commands go as strings or raw
 * bytes, and two properties report connection state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.IO.Ports.IP;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public interface ILightingService
    {
        string ConnectedMacAddress { get; }

        bool IsConnected { get; }

        Task<IEnumerable<ILightingDeviceFindResult>> FindDevices(string manualIpAddress);

        void SendCommand(string command);

        void SendCommand(byte[] command);

        bool ConnectController(string macAddress);

        void DisconnectController();
    }
}
