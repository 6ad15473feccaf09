/*
 * View model for a MagTek swiper that offers a single action to switch its USB mode. The
 * constructor tests the device type once. An ICE swiper gets a command that calls
 * ChangeToKeyboardMode, a "change to kiosk" label and "ICE Mode" as its current mode. Any other
 * type gets the reverse: ChangeToHidMode, a "change to ICE" label and "Kiosk Mode". Refresh is
 * switched off both ways.
 */
using TalroDor.Windows.ViewModels;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;

namespace TalroDor.Windows.ViewModels
{
    public class ConfigurableMagTekSwiperDeviceViewModel : ConfigurableDeviceViewModel
    {
        public ConfigurableMagTekSwiperDeviceViewModel(IDeviceSoftwareInformation deviceInformation, IUsbHidCommunicator usbHidCommunicator)
            : base(deviceInformation, usbHidCommunicator)
        {
            // The label, the command and the mode text below all rest on the same device-type
            // test. Nothing in this class updates them after a switch.
            DisplayChangeMode = (deviceInformation.DeviceType == DeviceType.MagTekIceSwiper) ? DisplayResources.ChangeToKioskMode : DisplayResources.ChangeToIceMode;
            ChangeModeCommand = (deviceInformation.DeviceType == DeviceType.MagTekIceSwiper) 
                                    ? (ICommand)new RelayCommand(ChangeModeToKiosk) : new RelayCommand(ChangeModeToIce);
            CurrentMode = (deviceInformation.DeviceType == DeviceType.MagTekIceSwiper) ? "ICE Mode" : "Kiosk Mode";
        }

        #region Properties

        /// <summary>
        /// Returns false so the refresh action is never offered. This matches the empty
        /// RefreshDevice override.
        /// </summary>
        public override bool CanRefresh
        {
            get { return false; } // Override this property to disable the device refresh button.
        }

        public ICommand ChangeModeCommand { get; private set; }

        public string DisplayChangeMode
        {
            get { return GetValue(() => DisplayChangeMode); }
            set { SetValue(() => DisplayChangeMode, value); }
        }

        public string CurrentMode
        {
            get { return GetValue(() => CurrentMode); }
            set { SetValue(() => CurrentMode, value); }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Override this method if the device can refresh its configuration data.
        /// </summary>
        protected override void RefreshDevice()
        {
        }

        private void ChangeModeToIce(object obj)
        {
            // In this class, ICE mode corresponds to the communicator's HID mode.
            UsbHidCommunicator.ChangeToHidMode();
        }

        private void ChangeModeToKiosk(object obj)
        {
            // In this class, kiosk mode corresponds to the communicator's keyboard mode.
            UsbHidCommunicator.ChangeToKeyboardMode();
        }
        #endregion

    }
}
