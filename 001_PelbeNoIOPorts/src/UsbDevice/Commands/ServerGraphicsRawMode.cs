/*
 * Formats GRAPHICS RAW followed by the stored mode and a carriage return each time the text is
 * read, so mode 3 gives GRAPHICS RAW 3.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerGraphicsRawMode : DeviceCommand
    {
        private readonly int _graphicsMode;

        public ServerGraphicsRawMode(ISerialPortCommunicator communicator, int graphicsMode)
            : base(Enums.UsbDeviceCommandType.ServerCoreGraphicsRawMode, communicator)
        {
            _graphicsMode = graphicsMode;
        }

        protected override string Command
        {
            get { return string.Format("GRAPHICS RAW {0}\r", _graphicsMode); }
        }
    }
}
