/*
 * Turns each HID input report into a CardSwipeMessage, publishes it on the event hub taken from
 * Container at construction, and returns it so the base class can raise MessageReceived.
 */
using PelbeNo.Common;
using PelbeNo.IO.Ports.UsbDevice.Hid.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public class MagneticStripeReaderCommunicator : HidCommunicator
    {
        private readonly IEventHub _eventHub;

        public MagneticStripeReaderCommunicator(string deviceId)
            : base(deviceId)
        {
            _eventHub = Container.GetObject<IEventHub>();
        }

        protected override IUsbHidMessage CreateMessage(byte[] readBuffer)
        {
            var message = new CardSwipeMessage(readBuffer);
            _eventHub.Publish(message);
            return message;
        }
    }
}
