/*
 * Reads and writes a device's Zigbee channel string through the serial port service. Request loads
 * the channel into the property. Changing it to a different value calls
 * WriteIfToggledStatusToProcessing and then stores the value. WriteThread writes the channel,
 * resets respawn pods, and sets Complete or Error.
 */
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Enums;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;

namespace TalroDor.Desktop.ViewModels
{
    public class ZigbeeChannelDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public ZigbeeChannelDeviceSettingViewModel(ISerialPortService serialPortService)
            : base(serialPortService)
        {
        }

        public string ZigbeeChannel
        {
            get
            {
                return GetValue<ZigbeeChannelDeviceSettingViewModel, string>(c => c.ZigbeeChannel);
            }
            set
            {
                // An unchanged value returns early, so no write is started.
                if (value == GetValue<ZigbeeChannelDeviceSettingViewModel, string>(x => x.ZigbeeChannel))
                {
                    return;
                }

                WriteIfToggledStatusToProcessing();

                SetValue<ZigbeeChannelDeviceSettingViewModel, string>(c => c.ZigbeeChannel, value);
            }
        }

        public override void Request()
        {
            var response = SerialPortService.SendServerRequestConsoleDeviceZigbeeChannel();

            if (response == null)
            {
                throw new CombatDesktopException("UNABLE TO REQUEST ClientAcknowledgeConsoleDeviceZigbeeChannel");
            }

            // Assigning through the setter means that a channel different from the stored one also
            // calls WriteIfToggledStatusToProcessing.
            ZigbeeChannel = response.Channel;
        }

        protected override void WriteThread(object state)
        {
            var success = SerialPortService.SendServerWriteConsoleDeviceZigbeeChannel(ZigbeeChannel);

            // For a respawn pod, success is replaced by the result of the reset, so the reported
            // status follows the reset.
            if (SerialPortService.DeviceType == PelbeNo.Common.Enums.DeviceType.RespawnPod)
            {
                success = SerialPortService.SendServerReset();
            }

            // Sets the status through the property, where the power setting uses SetSettingStatus.
            SettingStatus = success ? SettingStatus.Complete : SettingStatus.Error;
        }
    }
}
