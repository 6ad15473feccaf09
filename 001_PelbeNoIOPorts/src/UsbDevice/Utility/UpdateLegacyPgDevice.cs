/*
 * Flashes legacy PG guns by answering the gun's requests rather than pushing data. StartNextUpdate
 * parses the current file and broadcasts the start. MessageReceived then answers each CRC and
 * packet request from the parser. SendPacket reports progress against the first address requested
 * and sends the version query once a packet reaches the image end. The version reply clears the
 * parser and hands control back to the base class.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.LegacyPg;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Updates legacy PG guns over the radio. The gun drives the transfer: after the start
    /// broadcast it asks for the image CRC and then for each 64-byte packet by address. After the
    /// last packet the guns are asked for their version, and the first version reply ends the
    /// update with that version.
    /// </summary>
    public class UpdateLegacyPgDevice : UpdateUsbDevice
    {
        private const int PacketSize = 64;
        /// <summary>
        /// Last address of a co-processor image; main images end at
        /// LegacyPgGunImageParser.FirmwareEndAddress.
        /// </summary>
        private const uint CoProcessorEndAddress = 0xFFFF;

        private readonly CustomDeviceInformation _customDeviceInformation;
        private LegacyPgGunImageParser _imageParser;
        /// <summary>
        /// Address of the first packet requested for the current file, used as the zero point of
        /// progress; null until that request arrives.
        /// </summary>
        private uint? _firstAddress;

        public UpdateLegacyPgDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : base(deviceInformation, serialPortCommunicator)
        {
            _customDeviceInformation = new CustomDeviceInformation(deviceInformation);
            UpdateDeviceInformation(_customDeviceInformation);
        }

        protected override void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(new LegacyPgZigbeeMessageFactory());
        }

        /// <summary>
        /// Application files hold the main image, the others the co-processor image.
        /// </summary>
        protected override void StartNextUpdate()
        {
            var firmwareType = ApplicationUpdates.Contains(NextUpdateFilePath) ? ImageFirmwareType.MainApplication : ImageFirmwareType.CoProcessor;
            _imageParser = new LegacyPgGunImageParser(NextUpdateFilePath, firmwareType);
            // Reset for each file, so the progress of the second file is not measured from the
            // first file's start.
            _firstAddress = null;
            new ServerStartFirmwareUpdate(SerialPortCommunicator).Send();
        }

        protected override void MessageReceived(ISerialMessage serialMessage)
        {
            // Messages that arrive before a file is started, or after the version reply, are
            // ignored.
            if (_imageParser == null)
            {
                return;
            }

            switch (serialMessage)
            {
                case ClientRequestImageFrameCheckSequence _:
                    new ServerImageFrameCheckSequenceResponse(_imageParser.ImageCRC, SerialPortCommunicator).Send();
                    break;
                case ClientRequestDeviceUpdatePacket request:
                    SendPacket(request);
                    break;
                case ClientVersionResponse version:
                    // The parser is cleared before CurrentUpdateComplete, because that call may
                    // start the next file and set a new parser, which clearing it afterwards would
                    // wipe out.
                    _imageParser = null;
                    _customDeviceInformation.SoftwareVersion = version.Version;
                    CurrentUpdateComplete();
                    break;
            }
        }

        private void SendPacket(ClientRequestDeviceUpdatePacket request)
        {
            // A 64-byte buffer handed to the parser by ref for the segment at the requested
            // address.
            var segment = new byte[PacketSize];
            _imageParser.GetSegment(request.DestinationAddress, out var frameCheckSequence, ref segment);
            new ServerSendUpdateDevicePacket(request.PacketId, segment, frameCheckSequence, SerialPortCommunicator).Send();

            // The first request of a file sets the baseline; later requests only read it.
            var firstAddress = _firstAddress ?? (_firstAddress = request.DestinationAddress).Value;
            var endAddress = _imageParser.FirmwareType == ImageFirmwareType.CoProcessor ? CoProcessorEndAddress : LegacyPgGunImageParser.FirmwareEndAddress;
            // Example: with a first address of 0x0000 and the co-processor end 0xFFFF, a request
            // at 0x7FC0 gives (0x7FC0 + 64 − 0) / 0x10000 = 0.5.
            FireUpdateProgressChanged((request.DestinationAddress + PacketSize - firstAddress) / (double)(endAddress + 1 - firstAddress));
            // True only for the packet that covers the end address; for instance 0xFFC0 + 64 =
            // 0x10000 is greater than 0xFFFF, so the guns are then asked for their version.
            if (request.DestinationAddress + PacketSize > endAddress)
            {
                new ServerQueryVersion(SerialPortCommunicator).Send();
            }
        }
    }
}
