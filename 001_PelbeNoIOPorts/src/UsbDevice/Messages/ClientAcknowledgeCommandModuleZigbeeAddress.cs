/*
 * Carries a Zigbee address string exactly as the caller passes it; no reply text is parsed here.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeCommandModuleZigbeeAddress
    {
        public ClientAcknowledgeCommandModuleZigbeeAddress(string zigbeeAddress)
        {
            ZigbeeAddress = zigbeeAddress;
        }

        public string ZigbeeAddress { get; private set; }
    }
}
