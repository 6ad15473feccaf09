/*
 * Sends an ERASE request for one sector of a named bank and requires a reply. The text has a
 * carriage return on each side, so bank "A" and sector 3 give "\rERASE A 3\r". Up to 1000 ms is
 * allowed for the reply, which is valid only if it is a
 * ClientHeroBlastApplicationEraseSectorResponse whose IsValidAcknowledgement is true.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastApplicationEraseSector : DeviceCommand
    {
        #region Constructors

        public ServerHeroBlastApplicationEraseSector(ISerialPortCommunicator communicator, string bank, int sector) : base(UsbDeviceCommandType.ServerHeroBlastComEraseSector, communicator)
        {
            Bank = bank;
            Sector = sector;
        }

        #endregion

        #region Members

        public string Bank { get; private set; }

        public int Sector { get; private set; }

        protected override string Command
        {
            get { return string.Format("\rERASE {0} {1}\r", Bank, Sector); }
        }

        public override bool IsResponseRequired
        {
            get { return true; }
        }

        public override int MaximumWaitForResponseMessageMilliseconds
        {
            get { return 1000; }
        }

        public override bool IsValidResponse(ISerialMessage message)
        {
            // The as-cast gives null for any other message type, so such messages are rejected
            // instead of throwing.
            var response = message as ClientHeroBlastApplicationEraseSectorResponse;

            return response != null && response.IsValidAcknowledgement;
        }

        #endregion
    }
}
