/*
 * Reads and writes two on/off display settings of a smart device, shield and flashlight, through
 * the serial port service. Request loads both values with SetValue directly, bypassing the
 * property setters, so loading does not trigger a write back. Setting either property compares it
 * with the stored value, and only on a real change queues a background write of that one setting
 * and records the result in SettingStatus. WriteThread does nothing; writes go through Rewrite.
 */
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class SmartDeviceDisplaySettingViewModel : BaseDeviceSettingViewModel
    {
        public SmartDeviceDisplaySettingViewModel(ISerialPortService serialPortService)
            : base(serialPortService)
        {
            ExecutionIndex = 0;
        }

        #region PROPERTIES

        public bool ShieldEnabled
        {
            get => GetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.ShieldEnabled);
            set
            {
                // Compared before SetValue because afterwards the stored value already equals the
                // new one; assigning the same value writes nothing.
                bool changed = GetValue<SmartDeviceDisplaySettingViewModel, bool>(x => x.ShieldEnabled) != value;

                SetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.ShieldEnabled, value);

                if (changed)
                    Rewrite(SmartDeviceDisplaySettingType.Shield);
            }
        }

        public bool FlashlightEnabled
        {
            get => GetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.FlashlightEnabled);
            set
            {
                bool changed = GetValue<SmartDeviceDisplaySettingViewModel, bool>(x => x.FlashlightEnabled) != value;

                SetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.FlashlightEnabled, value);

                if (changed)
                    Rewrite(SmartDeviceDisplaySettingType.Flashlight);
            }
        }

        #endregion

        /// <summary>
        /// Shield is read first, so if the flashlight read fails and throws, the shield value has
        /// already been updated.
        /// </summary>
        public override void Request()
        {
            // SHIELD
            var shieldResponse = SerialPortService.SendServerGetDisplaySetting(SmartDeviceDisplaySettingType.Shield);
            if (shieldResponse == null)
                throw new CombatDesktopException("UNABLE TO GET Smart Device Shield Display Setting");

            // Stored with SetValue rather than through the property, so Rewrite is not triggered
            // by a value that came from the device.
            SetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.ShieldEnabled, shieldResponse.Enabled);

            // FLASHLIGHT
            var flashlightResponse = SerialPortService.SendServerGetDisplaySetting(SmartDeviceDisplaySettingType.Flashlight);
            if (flashlightResponse == null)
                throw new CombatDesktopException("UNABLE TO GET Smart Device Flashlight Display Setting");

            SetValue<SmartDeviceDisplaySettingViewModel, bool>(c => c.FlashlightEnabled, flashlightResponse.Enabled);
        }

        protected override void WriteThread(object state)
        {
            // NOT USED
        }

        /// <summary>
        /// The value is read on the worker thread at send time, so it is whatever is stored by
        /// then. Any type other than Flashlight sends ShieldEnabled. SettingStatus becomes Failed
        /// when there is no response or the response reports no success.
        /// </summary>
        public void Rewrite(SmartDeviceDisplaySettingType type)
        {
            ThreadPool.QueueUserWorkItem(x =>
                                         {
                                             ClientSmartDeviceWriteSettingResponse response = SerialPortService.SendServerWriteDisplaySetting(type, type == SmartDeviceDisplaySettingType.Flashlight ? FlashlightEnabled : ShieldEnabled);
                                             SettingStatus = response != null && response.Success ? SettingStatus.Success : SettingStatus.Failed;
                                         });
        }
    }
}
