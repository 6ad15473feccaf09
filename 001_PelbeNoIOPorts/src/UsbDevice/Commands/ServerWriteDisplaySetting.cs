/*
 * Fixes the text display, then a setting name, then 1 or 0 for the enabled flag, all at
 * construction. For example, Flashlight enabled gives display Flashlight 1.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteDisplaySetting : DeviceCommand
    {
        public ServerWriteDisplaySetting(IFentetroCommunicator communicator, SmartDeviceDisplaySettingType smartDeviceDisplaySetting, bool enabled)
            : base(UsbDeviceCommandType.ServerGetDisplaySetting, communicator)
        {
            // Only IrRelayDisplay, sent as Shield, and Flashlight have names. Any other value
            // leaves the name empty, which gives two spaces before the digit.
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

            string on = enabled ? "1" : "0";

            Command = "display " + setting + " " + on + "\r";
        }

        protected override string Command { get; }
    }
}
