/*
 * Base for device replies. It stores the message type as a byte id, along with the port name and
 * the raw data. GetMessage decodes the data as text, and each subclass decides what counts as a
 * valid acknowledgement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public abstract class DeviceMessage : ISerialMessage
    {
        protected DeviceMessage(UsbDeviceMessageType id, string comPort, IEnumerable<byte> data)
        {
            Id = (byte) id;
            ComPort = comPort;
            Data = data;
        }

        public string SourceAddress { get; set; }
        public byte Id { get; private set; }
        public IEnumerable<byte> Data { get; set; }
        public string ComPort { get; private set; }

        public string GetMessage()
        {
            // Decodes the whole data as UTF-8 again on every call, so changing Data changes later
            // results.
            return Encoding.UTF8.GetString(Data.ToArray());
        }

        public abstract bool IsValidAcknowledgement { get; }
    }
}
