/*
 * Sets the device type through a text command. The command requires a response and waits up to
 * 1000 ms for it. A reply counts only if it is an acknowledgement of the device type set that
 * reports itself valid.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions.Level1;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerSetDeviceType : DeviceCommand
    {
        public ServerSetDeviceType(IFentetroCommunicator communicator, DeviceType deviceType) : base(UsbDeviceCommandType.ServerSetCoreDeviceType, communicator)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; }

        protected override string Command
        {
            get
            {
                // HeroBlast and RemoteShockxtremeWithBacklight are sent as Personal16Pack. Every
                // other type is sent as itself.
                var deviceType = (DeviceType == DeviceType.HeroBlast || DeviceType == DeviceType.RemoteShockxtremeWithBacklight) ? DeviceType.Personal16Pack : DeviceType;

                // A leading carriage return comes first. Then the password line and the Device set
                // line follow, each ending in a carriage return. The type is written as its short
                // numeric value.
                return string.Format("\rDevice password DEVICE_PASSWORD_PLACEHOLDER\rDevice set {0}\r",
                    deviceType.As<short>());
            }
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
            // The as cast gives null for any other message class, so those replies return false.
            ClientAcknowledgeDeviceTypeSet valid = message as ClientAcknowledgeDeviceTypeSet;
            return valid != null && valid.IsValidAcknowledgement;
        }
    }
}
