/*
 * Connects the device's IR LED output setting to the serial port service. Request reads the value
 * from the device and stores it through the property setter. Setting a different value stores it
 * and calls the base WriteIfToggledStatusToProcessing. WriteThread sends the stored value and
 * records the outcome in SettingStatus.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class IrLedOuputDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public IrLedOuputDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        public IrLedOuput IrLedOuput
        {
            get => GetValue<IrLedOuputDeviceSettingViewModel, IrLedOuput>(c => c.IrLedOuput);
            set
            {
                // An unchanged value returns early, so WriteIfToggledStatusToProcessing is not
                // called again.
                if (GetValue<IrLedOuputDeviceSettingViewModel, IrLedOuput>(x => x.IrLedOuput) == value)
                {
                    return;
                }

                SetValue<IrLedOuputDeviceSettingViewModel, IrLedOuput>(c => c.IrLedOuput, value);
                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            // A null reply means the read failed, and it surfaces as CombatDesktopException.
            var result = SerialPortService.SendServerRequestIrLedOutput();
            if (result == null)
            {
                throw new CombatDesktopException("UNABLE TO GET IrLedOutput");
            }

            // Goes through the setter, so a value that differs from the current one also calls
            // WriteIfToggledStatusToProcessing.
            IrLedOuput = result.IrLedOuput;
        }
        
        protected override void WriteThread(object state)
        {
            var success = SerialPortService.SendServerWriteIrLedOutput(IrLedOuput);
            // Only a true result from the write sets Good; a false result sets Error.
            SettingStatus = success ? SettingStatus.Good : SettingStatus.Error;
        }
    }
}
