/*
 * Sends MEMORY SPIFI_MODE followed by the chosen mode's underlying integer, not its name, so
 * renumbering MemorySpifiMode changes the text that is sent.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastChangeMemoryMode : DeviceCommand
    {
        private readonly MemorySpifiMode _memorySpifiMode;

        public ServerHeroBlastChangeMemoryMode(ISerialPortCommunicator communicator, MemorySpifiMode mode) 
            : base(UsbDeviceCommandType.ServerHeroBlastChangeMemoryMode, communicator)
        {
            _memorySpifiMode = mode;
        }

        protected override string Command => "MEMORY SPIFI_MODE {0}\r".FormatWith((int)_memorySpifiMode);
    }
}
