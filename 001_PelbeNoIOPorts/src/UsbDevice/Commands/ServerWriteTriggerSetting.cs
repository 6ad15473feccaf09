/*
 * Builds the BUTTON_EFFECT line once, in the constructor. Glove maps to GRIP and any other trigger
 * type maps to TRIGGER, followed by the mode's integer value, so Glove with a mode of value 2
 * gives "BUTTON_EFFECT GRIP 2\r".
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteTriggerSetting : DeviceCommand
    {
        public ServerWriteTriggerSetting(IFentetroCommunicator communicator, TriggerType type, TriggerEffectMode mode) 
            : base(UsbDeviceCommandType.ServerGetDisplaySetting, communicator)
        {
            var effectType = type == TriggerType.Glove ? "GRIP" : "TRIGGER";

            Command = $"BUTTON_EFFECT {effectType} {(int)mode}\r";
        }

        protected override string Command { get; }
    }
}
