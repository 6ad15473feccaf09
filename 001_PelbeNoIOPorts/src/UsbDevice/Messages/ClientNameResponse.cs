/*
 * Reads the device name from the first reply line that holds the query prefix or the set prefix.
 * The reply is valid only if this produces a non-empty name.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientNameResponse : DeviceMessage
    {
        public const string StandardNameResponse = "Sets the local Name, currently:";
        public const string SetNameResponse = "Name set to:";

        public bool IsError
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }
        public ClientNameResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientNameResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            foreach (var message in messages)
            {
                // Only lines up to and including the name line are scanned, so an 'Error' that
                // appears after it is not seen.
                if (message.Contains("Error"))
                {
                    IsError = true;
                }

                if (message.Contains(StandardNameResponse) || message.Contains(SetNameResponse))
                {
                    // Takes the text after the last colon unchanged, so any leading space is kept,
                    // and a name containing ':' keeps only its last part.
                    Name = message.Split(':').Last();
                    return;
                }
            }
        }

        public override bool IsValidAcknowledgement { get { return !string.IsNullOrEmpty(Name); } }
    }
}
