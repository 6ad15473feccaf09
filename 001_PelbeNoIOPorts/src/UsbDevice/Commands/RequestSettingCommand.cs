/*
 * Builds the text command for a set of request and control types, chosen by the
 * UsbDeviceCommandType given at construction. Command takes the keyword that GetCommand maps from
 * that type and appends one carriage return, so ServerInfo sends "INFO\r". The mapping runs each
 * time Command is read, not in the constructor. An unmapped type therefore constructs without
 * error and throws ArgumentOutOfRangeException only when Command is first used.
 */
using System;

using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class RequestSettingCommand : DeviceCommand
    {
        public RequestSettingCommand(UsbDeviceCommandType commandType, IFentetroCommunicator communicator)
            : base(commandType, communicator)
        {
        }

        protected override string Command => $"{GetCommand()}\r";

        private string GetCommand()
        {
            // Keywords here are upper case. Several dedicated command classes send the same
            // request in lower case or with an extra argument; for example,
            // ServerHeroBlastEnterBinaryMode sends "BINARY 1" where this mapping sends "BINARY".
            switch (UsbDeviceCommandType)
            {
                // With the appended return, this sends three carriage returns in total.
                case UsbDeviceCommandType.ServerClearLine:
                    return "\r\r";

                case UsbDeviceCommandType.ServerHeroBlastApplicationStart:
                    return "START";

                case UsbDeviceCommandType.ServerHeroBlastApplicationVerify:
                    return "VERIFY";

                case UsbDeviceCommandType.ServerHeroBlastCommunicationOpen:
                    return "FRONT_MCU OPEN 2";

                case UsbDeviceCommandType.ServerHeroBlastCommunicationHold:
                    return "BOOT";

                case UsbDeviceCommandType.ServerInfo:
                    return "INFO";

                case UsbDeviceCommandType.ServerGetStatus:
                    return "STATUS";

                case UsbDeviceCommandType.ServerForceCommunicationProcessorBootloader:
                    return "COM_BSL";

                case UsbDeviceCommandType.ServerRequestPulseLength:
                    return "785NM_PULSE_LENGTH";

                case UsbDeviceCommandType.ServerRequestAlarmAmmo:
                    return "AMMO_ALARM";

                case UsbDeviceCommandType.ServerRequestArmingMilliseconds:
                    return "ARMING_MS";

                case UsbDeviceCommandType.ServerRequestDetonationFrequencyMilliseconds:
                    return "DETONATION_FREQ_MS";

                case UsbDeviceCommandType.ServerRequestDetonationMilliseconds:
                    return "DETONATION_MS";

                case UsbDeviceCommandType.ServerRequestIrLedOutput:
                    return "IR_LED_LEVEL";

                case UsbDeviceCommandType.ServerRequestRecoveryMilliseconds:
                    return "RECOVERY_MS";

                case UsbDeviceCommandType.ServerRequestRedGreenBlue:
                    return "RGB";

                case UsbDeviceCommandType.ServerRequestMagazineSize:
                    return "MAGAZINE_SIZE";

                // The trailing space is kept, so the sent text is "SETTINGS \r" with no value
                // after the keyword.
                case UsbDeviceCommandType.ServerSetUsbOperation:
                    return "SETTINGS ";

                case UsbDeviceCommandType.ServerHeroBlastEnterBinaryMode:
                    return "BINARY";

                case UsbDeviceCommandType.ServerHeroBlastEraseNuvoton:
                    return "MEMORY NUVOTON_ERASE_CHIP 1";

                case UsbDeviceCommandType.ServerHeroBlastEraseSpifi:
                    return "MEMORY SPIFI_ERASE_CHIP 1";

                case UsbDeviceCommandType.ServerHeroBlastStartCalibration:
                    return "TOUCH STARTCAL 1";

                case UsbDeviceCommandType.ServerHeroBlastUsbOperationToggle:
                    return "SETTINGS 8";

                case UsbDeviceCommandType.ServerHeroBlastVerifySpifi:
                    return "MEMORY SPIFI_VERIFY";

                case UsbDeviceCommandType.ServerRequestConsoleCO2Capacity:
                    return "MAG_AMMO_CAP";

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
