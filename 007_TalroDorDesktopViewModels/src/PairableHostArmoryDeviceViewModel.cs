/*
 * Presents an armory device as a choice that can be paired with a gallery client. Its four
 * addresses are copied once at construction, so they do not follow later changes to the
 * ArmoryDevice.
 */
using System.Windows.Input;
using TalroDor.Data;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class PairableHostArmoryDeviceViewModel : BaseShootingGalleryOptionViewModel
    {
        public PairableHostArmoryDeviceViewModel(ArmoryDevice armoryDevice, ICommand selectCommand) : base(armoryDevice, selectCommand)
        {
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            InfraredAddress = armoryDevice.InfraredAddress;
            MacAddress = armoryDevice.MacAddress;
            Rs485Address = armoryDevice.Rs485Address;
        }

        public string InfraredAddress { get; private set; }

        /// <summary>
        /// Set back to false by ShootingGalleryClientViewModel.UnassignPairableHostArmoryDevice
        /// when a client drops this device.
        /// </summary>
        public bool IsAssigned
        {
            get { return GetValue<PairableHostArmoryDeviceViewModel, bool>(c => c.IsAssigned); }
            set { SetValue<PairableHostArmoryDeviceViewModel, bool>(c => c.IsAssigned, value); }
        }

        public bool IsSelected
        {
            get { return GetValue<PairableHostArmoryDeviceViewModel, bool>(c => c.IsSelected); }
            set { SetValue<PairableHostArmoryDeviceViewModel, bool>(c => c.IsSelected, value); }
        }

        public string MacAddress { get; private set; }

        public string Rs485Address { get; private set; }

        public string ZigbeeAddress { get; private set; }
    }
}
