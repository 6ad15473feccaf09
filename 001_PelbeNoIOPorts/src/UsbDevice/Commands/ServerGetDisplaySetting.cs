/*
 * Builds the text command display plus a setting name, fixing the text once in the constructor.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerGetDisplaySetting : DeviceCommand
    {
        public ServerGetDisplaySetting(IFentetroCommunicator communicator, SmartDeviceDisplaySettingType smartDeviceDisplaySetting)
            : base(UsbDeviceCommandType.ServerGetDisplaySetting, communicator)
        {
            // Only IrRelayDisplay, sent as Shield, and Flashlight have names. Any other value
            // leaves the name empty, which gives display followed by a space and a carriage
            // return.
            string setting = string.Empty;
            switch (smartDeviceDisplaySetting)
            {
                case SmartDeviceDisplaySettingType.IrRelayDisplay:
                    setting = "Shield";
                    break;
                case SmartDeviceDisplaySettingType.Flashlight:
                    setting = "Flashlight";
                    break;
            }

            Command = "display " + setting + "\r";
        }

        protected override string Command { get; }
    }
}
