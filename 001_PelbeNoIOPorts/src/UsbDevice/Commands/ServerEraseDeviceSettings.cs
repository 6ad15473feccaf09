/*
 * Chooses the erase text by device type. NovaStrobeP95Mbd gets "ee clear 1", the three types in
 * _deviceTypes get "erase_ee 1", and any other type gets a bare "erase_ee"; each ends in a
 * carriage return.
 */
using System.Linq;

using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerEraseDeviceSettings : DeviceCommand
    {
        private readonly DeviceType _deviceType;

        private readonly DeviceType[] _deviceTypes = new[] { DeviceType.HeroBlast, DeviceType.HoverMatch, DeviceType.NovaSkirmish };

        public ServerEraseDeviceSettings(IFentetroCommunicator communicator, DeviceType deviceType)
            : base(UsbDeviceCommandType.ServerEraseEE, communicator)
        {
            _deviceType = deviceType;
        }

        protected override string Command
        {
            get
            {
                // Checked first, because this type is not in _deviceTypes and would otherwise get
                // the bare form.
                if (_deviceType == DeviceType.NovaStrobeP95Mbd)
                {
                    return "ee clear 1\r";
                }

                return _deviceTypes.Contains(_deviceType) ? "erase_ee 1\r" : "erase_ee\r";
            }
        }
    }
}
