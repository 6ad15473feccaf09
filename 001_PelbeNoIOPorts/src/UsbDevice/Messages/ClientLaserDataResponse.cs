/*
 * Extracts the block of laser data lines from a text reply and rebuilds it as a single string that
 * ends in the completion marker.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientLaserDataResponse : DeviceMessage
    {
        private const string DataStartMessage = "[Data Start]";
        public const string StandardLaserDataResponse = "[Data Complete]";

        public string Data { get; set; }
        public ClientLaserDataResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientLaserDataResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            // Keeps the lines from the first one holding the start marker up to, but not
            // including, the first later line holding the completion marker.
            var trimmedList = messages.SkipWhile(x => !x.Contains(DataStartMessage)).TakeWhile(x => !x.Contains(StandardLaserDataResponse)).ToList();
            trimmedList.Add("\n[Data Complete]");
            // The lines are joined with no separator because each line after the first still
            // begins with the '\n' left by splitting on '\r'. With no start marker, Data is just
            // '\n[Data Complete]'.
            Data = string.Join("", trimmedList);
        }
        public override bool IsValidAcknowledgement { get; }
    }
}
