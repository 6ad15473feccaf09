/*
 * Picks the text once at construction: BUTTON_EFFECT GRIP for FoldingSkirt, and BUTTON_EFFECT
 * TRIGGER for any other trigger type.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerGetTriggerSetting : DeviceCommand
    {
        public ServerGetTriggerSetting(IFentetroCommunicator communicator, TriggerType type)
            : base(UsbDeviceCommandType.ServerGetDisplaySetting, communicator)
        {
            string setting = type == TriggerType.FoldingSkirt ? "GRIP" : "TRIGGER";

            Command = "BUTTON_EFFECT " + setting + "\r";
        }

        protected override string Command { get; }
    }
}
