/*
 * Reads and writes a device's SubType setting over the serial port service and offers pistol and
 * rifle sub-type choices for selection. Request fetches the current value from the device and
 * either hands it to an optional callback or stores it in SubType. Setting SubType to a new value
 * calls WriteIfToggledStatusToProcessing, and WriteThread sends the stored value to the device and
 * records ack or nack in SettingStatus.
 */
using System;
using TalroDor.Common.Enums;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;


namespace TalroDor.Desktop.ViewModels
{
    public class SubTypeDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        private Action<SubType> _onChange;

        public SubTypeDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {

        }
        /// <summary>
        /// When onChange is given, values read by Request go to the callback instead of into
        /// SubType.
        /// </summary>
        public SubTypeDeviceSettingViewModel(ISerialPortService serialPortService, 
            Action<SubType> onChange) 
            : this(serialPortService)
        {
            _onChange = onChange;
          
        }




        /// <summary>
        /// A new array is built on every read. Three pistol options and six rifle options are
        /// offered, and both lists include None, labelled Factory.
        /// </summary>
        public EnumDisplay<SubType>[] AvailablePistolSubTypes => new[]
         {
            new EnumDisplay<SubType>(SubType.None, DisplayResources.Factory),
            new EnumDisplay<SubType>(SubType.ExtendedMagazine, DisplayResources.ExtendedMagazine),
            new EnumDisplay<SubType>(SubType.Custom, DisplayResources.Custom)
        };

        public EnumDisplay<SubType>[] AvailableRifleSubTypes => new[]
        {
            new EnumDisplay<SubType>(SubType.None, DisplayResources.Factory),
            new EnumDisplay<SubType>(SubType.Rifler, DisplayResources.Rifler),
            new EnumDisplay<SubType>(SubType.CQB, DisplayResources.CQB),
            new EnumDisplay<SubType>(SubType.MachineGun, DisplayResources.MachineGun),
            new EnumDisplay<SubType>(SubType.Sniper, DisplayResources.Sniper),
            new EnumDisplay<SubType>(SubType.AR15, DisplayResources.AR15)
        };

        public SubType SubType
        {
            get { return GetValue<SubTypeDeviceSettingViewModel, SubType>(c => c.SubType); }
            set
            {
                // Assigning the current value returns early, so no write handling is triggered.
                if (GetValue<SubTypeDeviceSettingViewModel, SubType>(x => x.SubType) == value)
                    return;

                SetValue<SubTypeDeviceSettingViewModel, SubType>(c => c.SubType, value);
                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            var response = SerialPortService.SendServerRequestDeviceSubType();
            // A missing reply is raised as an exception instead of leaving SubType unchanged.
            if(response == null)
                throw new CombatDesktopException("UNABLE TO GET clientRequestDeviceSubTypeResponse");

            // With a callback, SubType is not assigned here, so the setter's write handling does
            // not run for the value read back.
            if(_onChange != null)
            {
                _onChange(response.SubType);
            }
            else SubType = response.SubType;
        }

        protected override void WriteThread(object state)
        {
            // Sends whatever SubType holds when the thread runs and maps the boolean reply onto
            // the ack or nack status.
            var ack = SerialPortService.SendServerWriteDeviceSubType(SubType);
            SettingStatus = ack
                ? SettingStatus.AckOfWriteValueToDevice
                : SettingStatus.NackOfWriteValueToDevice;
        }
    }
}
