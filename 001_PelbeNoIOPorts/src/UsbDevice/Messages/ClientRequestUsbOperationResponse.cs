/*
 * Reads whether USB functions are allowed from the reply lines that carry that label. The last
 * such line decides UsbOperation, and the reply is valid if any such line exists.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System;
    using System.Collections.Generic;
    using Enums;

    public class ClientRequestUsbOperationResponse : DeviceMessage
    {
        public ClientRequestUsbOperationResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientUsbOperationResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r');
            IsValidAcknowledgement = false;
            foreach (var innerMessage in messages)
            {
                if (innerMessage.Contains("USB Function Allowed:"))
                {
                    IsValidAcknowledgement = true;
                    // True when the line contains 'On' anywhere, matched case-sensitively; any
                    // other value reads as false.
                    UsbOperation = innerMessage.Contains("On");
                }
            }
        }

        public bool UsbOperation { get; private set; }
        public override bool IsValidAcknowledgement { get; }
    }
}
