/*
 * Sends PRINT followed by the message and waits up to 500 ms for a reply. Only a
 * ClientHeroBlastPrintToScreenResponse with a valid acknowledgement is accepted.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastPrintToScreen : DeviceCommand
    {
        public ServerHeroBlastPrintToScreen(ISerialPortCommunicator communicator, string message)
            : base(UsbDeviceCommandType.ServerHeroBlastPrintToScreen, communicator)
        {
            Message = message;
        }

        public string Message { get; private set; }

        protected override string Command => "PRINT {0}\r".FormatWith(Message);

        public override bool IsResponseRequired => true;

        public override int MaximumWaitForResponseMessageMilliseconds => 500;

        public override bool IsValidResponse(ISerialMessage message)
        {
            // Any other message type casts to null and is rejected.
            var response = message as ClientHeroBlastPrintToScreenResponse;

            return response != null && response.IsValidAcknowledgement;
        }
    }
}
