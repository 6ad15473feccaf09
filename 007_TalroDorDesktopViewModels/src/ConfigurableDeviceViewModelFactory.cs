/*
 * Chooses and builds the configuration view model for a connected device. The
 * UpdateDeviceViewModel overload filters out one type and wraps the rest in a
 * ConfigurableDeviceContext. The context overload first builds a serial port service over the
 * right communicator, then switches on the device type to pick a view model. Depending on the
 * type, it also passes the device address, the IP address, the USB HID communicator or the
 * bootloader flag. Any type without its own case falls back to ConfigurableDefaultDeviceViewModel.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Desktop.ViewModels
{
    public static class ConfigurableDeviceViewModelFactory
    {
        public static IConfigurableDeviceViewModel Build(UpdateDeviceViewModel updateDeviceViewModel)
        {
            // PursuitBlaster gets null here. This check reads the update view model's DeviceType,
            // while the switch reads the type from the software information, and only the context
            // overload maps PursuitBlaster to the default view model.
            if (updateDeviceViewModel.DeviceType == DeviceType.PursuitBlaster)
                return null;
            
            var context = new ConfigurableDeviceContext(updateDeviceViewModel);
            return Build(context);
        }
        
        public static IConfigurableDeviceViewModel Build(ConfigurableDeviceContext configurableDeviceContext)
        {
            // Built for every type before the switch, including types whose view models never take
            // it, such as card readers, the RFID hallway, the lighting controller, the EMV reader
            // and the printer.
            var serialPortService = GetSerialPortService(configurableDeviceContext);

            switch (configurableDeviceContext.DeviceType)
            {
                case DeviceType.CommandCenter:
                    // Both command center view models also receive the device address from the
                    // software information.
                    return new ConfigurableCommandCenterModuleViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.Address);
                case DeviceType.EthernetCommandCenter:
                    return new ConfigurableEthernetCommandCenterModuleViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.Address);
                case DeviceType.CalnoNexGun:
                    return new ConfigurableCalnoNexGunViewModel(serialPortService);
                case DeviceType.PursuitVehicle:
                case DeviceType.PursuitSimulatorVest:
                case DeviceType.Vest:
                case DeviceType.UniversalVestSimulator:
                case DeviceType.ImmersiveVestSimulator:
                    // These five types share one vest view model.
                    return new ConfigurableVestViewModel(serialPortService);
                case DeviceType.RespawnBox:
                    return new ConfigurableRespawnBox(serialPortService);
                case DeviceType.Powerlight:
                case DeviceType.PowerlightEx:
                case DeviceType.Powerlight3:
                case DeviceType.Powerlight5:
                    // The powered-device view model is told which of the four variants it handles.
                    return new ConfigurablePoweredDeviceViewModel(serialPortService, configurableDeviceContext.DeviceType);
                case DeviceType.Enforcer:
                    return new ConfigurableM4R1ViewModel(serialPortService);
                case DeviceType.PhantomM1911:
                    return new ConfigurableM4R2ViewModel(serialPortService);
                case DeviceType.MockM4785:
                    return new ConfigurableM4785ViewModel(serialPortService);
                case DeviceType.Pistol:
                case DeviceType.Pistol2:
                    return new ConfigurablePistolViewModel(serialPortService);
                case DeviceType.MockPistol:
                case DeviceType.MockPistol2:
                    return new ConfigurablePistol785ViewModel(serialPortService);
                case DeviceType.GasStationCO2FillStation:
                    return new ConfigurableCo2FillStationViewModel(serialPortService);
                case DeviceType.MagTekSwiperDevice:
                case DeviceType.SmartCardReader:
                    // Card readers get the software information and the USB HID communicator
                    // instead of the serial port service.
                    return new ConfigurableMagTekSwiperDeviceViewModel(configurableDeviceContext.DeviceSoftwareInformation, configurableDeviceContext.UsbHidCommunicator);
                case DeviceType.PursuitSimulatorVestBelt:
                    return new ConfigurableHeroBlastDeviceViewModel(serialPortService);
                case DeviceType.RfidHallway:
                    return new ConfigurableRfidHallwayDeviceViewModel(configurableDeviceContext.DeviceSoftwareInformation.Address);
                case DeviceType.IceMachineGun:
                    // The machine gun, Invictus, shotgun, saw and core view models also receive
                    // whether the device is in its bootloader.
                    return new ConfigurableIrSubMachineGunViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.IsInBootloader);
                case DeviceType.IceGrenade:
                    return new ConfigurableIrGrenadeViewModel(serialPortService);
                case DeviceType.UniversalIrLightingController:
                    return new ConfigurableLightingControllerViewModel(configurableDeviceContext.DeviceSoftwareInformation.Address);
                case DeviceType.EmvReaderDevice:
                    // The EMV reader gets both the device address and the context's IP address.
                    return new EmvReaderDeviceViewModel(configurableDeviceContext.DeviceSoftwareInformation.Address, configurableDeviceContext.IpAddress);
                case DeviceType.Printer80mm:
                    return new PrinterDeviceViewModel(configurableDeviceContext.DeviceSoftwareInformation.Address);
                case DeviceType.IceInvictus:
                    return new ConfigurableInvictusDeviceViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.IsInBootloader);
                case DeviceType.Valkyrie:
                    return new ConfigurableValkyrieDeviceViewModel(serialPortService);
                case DeviceType.IceShotgun:
                    return new ConfigurableIrShotgunViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.IsInBootloader);
                case DeviceType.ActionSaw:
                    return new ConfigurableIrSawViewModel(serialPortService, configurableDeviceContext.DeviceSoftwareInformation.IsInBootloader);
                case DeviceType.Ice47:
                case DeviceType.MockIce47:
                    return new ConfigurableCoreViewModel(serialPortService, configurableDeviceContext.DeviceType, configurableDeviceContext.DeviceSoftwareInformation.IsInBootloader);
                // These explicit cases return the same thing as default. Removing a type from this
                // list still routes it to the default view model.
                case DeviceType.PursuitUniversalReceivingDevice:
                case DeviceType.IceFifty:
                case DeviceType.IceBlaster2:
                case DeviceType.FireHydrant:
                case DeviceType.Mock1022:
                case DeviceType.CommandPost:
                case DeviceType.RelayStation:
                case DeviceType.GasStationMultiFillStation:
                case DeviceType.GasStationApStation:
                case DeviceType.GasStationApllyPad:
                case DeviceType.ExtremeDedUsbHid:
                case DeviceType.IceZ3Drs:
                case DeviceType.PursuitBlaster:
                case DeviceType.GasStationIrGunFillStation:
                case DeviceType.PhantomHg40:
                case DeviceType.MockGlock17:
                case DeviceType.MockGlock19:
                case DeviceType.MockGlock41:
                case DeviceType.Unspecified:
                case DeviceType.Pellet785:
                default:
                    // The default view model receives the type so it can answer
                    // CanResetFactoryDefaults for PursuitGrenade.
                    return new ConfigurableDefaultDeviceViewModel(serialPortService, configurableDeviceContext.DeviceType);
            }
        }

        /// <summary>
        /// Both command center types get a CcmMessageFactory built over the communicator they use,
        /// TCP for the Ethernet one and serial for the other, plus the type from the software
        /// information. Every other type gets a service built from the serial communicator and the
        /// whole software information.
        /// </summary>
        private static ISerialPortService GetSerialPortService(ConfigurableDeviceContext configurableDeviceContext)
        {
            if (configurableDeviceContext.DeviceType.Equals(DeviceType.EthernetCommandCenter))
            {
                var messageFactory = new CcmMessageFactory(configurableDeviceContext.TcpCommunicator);
                return new SerialPortService( configurableDeviceContext.TcpCommunicator, configurableDeviceContext.DeviceSoftwareInformation.DeviceType, messageFactory); 
            }
            
            if (configurableDeviceContext.DeviceType.Equals(DeviceType.CommandCenter))
            {
                var messageFactory = new CcmMessageFactory(configurableDeviceContext.SerialPortCommunicator);
                return new SerialPortService( configurableDeviceContext.SerialPortCommunicator, configurableDeviceContext.DeviceSoftwareInformation.DeviceType, messageFactory); 
            }
            
            return new SerialPortService(configurableDeviceContext.SerialPortCommunicator, configurableDeviceContext.DeviceSoftwareInformation);
        }
    }
}
