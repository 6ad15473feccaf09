using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write IR Led output command.
    /// </summary>
    public class ServerWriteHeroBlastIrModeRequest : DeviceCommand
    {
        /// <summary>
        /// Command to send based on device type and mode
        /// </summary>
        private readonly Dictionary<DeviceType, string> _outputModeCommands;

        /// <summary>
        /// The Gun Output mode
        /// </summary>
        private readonly GunOutputMode _gunOutputMode;

        /// <summary>
        /// The device type
        /// </summary>
        private readonly DeviceType _deviceType;

        /// <summary>
        /// Instantiates a new ServerWriteHeroBlastIrModeRequest command with specified communication method,
        /// output mode and device type.
        /// </summary>
        /// <param name="communicator">The communication method for writing IR Led output mode</param>
        /// <param name="gunOutputMode">The IR output mode that will be set on the device</param>
        /// <param name="deviceType">The device type that is being configured</param>
        public ServerWriteHeroBlastIrModeRequest(IFentetroCommunicator communicator, GunOutputMode gunOutputMode, DeviceType deviceType)
            : base(UsbDeviceCommandType.ServerWriteHeroBlastIrModeRequest, communicator)
        {
            _gunOutputMode = gunOutputMode;
            _deviceType = deviceType;
            // The table is built in the constructor from the captured mode, so every entry already
            // holds its final text. HeroBlast is the only type that uses "GUN_OUTPUT_MODE"; the
            // others listed use "ir output". The mode is cast to byte, so a mode value of 2 gives
            // "ir output 2\r".
            _outputModeCommands = new Dictionary<DeviceType, string>
                {
                    {DeviceType.LaserTag, string.Format("ir output {0}\r",
                        (byte)_gunOutputMode)},
                    {DeviceType.PocketDodgeball, string.Format("ir output {0}\r",
                        (byte)_gunOutputMode)},
                    {DeviceType.BladeReady, string.Format("ir output {0}\r",
                        (byte)_gunOutputMode)},
                    {DeviceType.XGame, string.Format("ir output {0}\r",
                        (byte)_gunOutputMode)},
                    {DeviceType.HeatHunter, string.Format("ir output {0}\r",
                        (byte)_gunOutputMode)},
                    {DeviceType.HeroBlast, string.Format("GUN_OUTPUT_MODE {0}\r",
                        (byte)_gunOutputMode)},
                };
        }

        /// <summary>
        /// Sends write ir mode command.  If the device type is not supported then returns the generic
        /// ir mode command.
        /// </summary>
        protected override string Command =>
                _outputModeCommands.TryGetValue(_deviceType, out var result) ?
                    _outputModeCommands[_deviceType] :
                    string.Format("ir mode {0}\r", (byte)_gunOutputMode);
    }
}
