/*
 * Turns an AT command response into the matching reply message, chosen by the response's command
 * text, and publishes it on the event hub.
 */
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings
{
    public static class ZigbeeAtCommandMessageFactory
    {
        public static void PublishMessage(RxXBeeFrameAtCommandResponse response)
        {
            // The event hub is fetched from the container on every call.
            var eventHub = Container.GetObject<IEventHub>();
            // The match is exact and case-sensitive. Any other command, such as "WR", publishes
            // nothing.
            switch (response.Command)
            {
                case "CH":
                    eventHub.Publish(new ClientCcmZigbeeChannel(response.Status, response.ComPort, response.Value));
                    break;
                case "VR":
                    eventHub.Publish(new ClientCcmVersion(response.Status, response.ComPort, response.Value));
                    break;
                // Both address halves map to the same type, so a subscriber cannot tell an "SH"
                // reply from an "SL" reply by the message alone.
                case "SH":
                case "SL":
                    eventHub.Publish(new ClientCcmZigbeeAddress(response.Status, response.ComPort, response.Value));
                    break;
                case "MY":
                    eventHub.Publish(new ClientCcmMyAddress(response.Status, response.ComPort, response.Value));
                    break;
                case "RN":
                    eventHub.Publish(new ClientCcmRadioRetry(response.Status, response.ComPort, response.Value));
                    break;
            }
        }
    }
}
