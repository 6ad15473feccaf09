/*
 * Wraps one armory device record as a bindable view model, with property values held through the
 * base class GetValue and SetValue. Several setters also pass the computed properties that depend
 * on the new value, such as HasZigbeeAddress, DeviceTypeName, IsHostDevice and CanPing. An
 * instance is built either fresh with a new Id or from an existing IArmoryDevice, and can later be
 * refreshed with CopyFrom from a stored device or a USB-connected one. Ping, accept-client and
 * force-sync messages go out over Zigbee using ZigbeeAddress, and pinging falls back to RS-485 for
 * targets. Equality and hashing use Id alone.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Common.Interfaces;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace TalroDor.Windows.ViewModels
{
    public partial class ArmoryDeviceViewModel : BaseViewModel<ArmoryDeviceViewModel>, IArmoryDevice, ISwapTagObject, IReservationDevice, IArmoryDeviceStatusIndicatorModel
    {
        /// <summary>
        /// Resolved from the service container once per instance, in the primary constructor, so
        /// every constructor overload ends up with it.
        /// </summary>
        private readonly IShootingGalleryService _shootingGalleryService;

        /// <summary>
        /// Assigns a fresh Id, which the copy constructor later overwrites. PingCommand's
        /// can-execute delegate reads CanPing each time it is queried, so whether ping is available
        /// follows the current addresses and device type.
        /// </summary>
        public ArmoryDeviceViewModel(Guid facilityId, DeviceType deviceType, string deviceName, ICommand deleteCommand, ICommand assignRfidCommand)
        {
            Id = Guid.NewGuid();
            DeviceType = deviceType;
            DeviceName = deviceName;
            DeleteCommand = deleteCommand;
            AssignRfidCommand = assignRfidCommand;
            _shootingGalleryService = Container.GetObject<IShootingGalleryService>();

            PingCommand = new RelayCommand(p => Ping(), p => CanPing);

            FacilityId = facilityId;
        }

        /// <summary>
        /// Runs the primary constructor first, which creates a new Id and resolves the service,
        /// then replaces that Id with the source device's so Equals treats this instance as that
        /// record. Unlike CopyFrom, this also copies the role ids, target type and order, and
        /// FacilityId.
        /// </summary>
        public ArmoryDeviceViewModel(IArmoryDevice armoryDevice, ICommand deleteCommand, ICommand assignRfidCommand)
            : this(armoryDevice.FacilityId, armoryDevice.DeviceType, armoryDevice.DeviceName, deleteCommand, assignRfidCommand)
        {
            Id = armoryDevice.Id;
            GameModeTeamRoleId = armoryDevice.GameModeTeamRoleId;
            CustomGameModeTeamRoleId = armoryDevice.CustomGameModeTeamRoleId;
            HighVolumeGameModeTeamRoleId = armoryDevice.HighVolumeGameModeTeamRoleId;
            TargetType = armoryDevice.TargetType;
            TargetOrder = armoryDevice.TargetOrder;
            BarracksId = armoryDevice.BarracksId;
            LastUpdated = armoryDevice.LastUpdated;
            FacilityId = armoryDevice.FacilityId;
            ApplicationVersion = armoryDevice.ApplicationVersion;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            AudioVersion = armoryDevice.AudioVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            RfidAddress = armoryDevice.RfidAddress;
            InfraredAddress = armoryDevice.InfraredAddress;
            Rs485Address = armoryDevice.Rs485Address;
            MacAddress = armoryDevice.MacAddress;
        }

        /// <summary>
        /// Leaves DeleteCommand and AssignRfidCommand null.
        /// </summary>
        public ArmoryDeviceViewModel(IArmoryDevice armoryDevice)
            : this(armoryDevice, null, null)
        {
        }

        #region Public Properties

        public Guid Id { get; private set; }

        public ArmoryDeviceGroupViewModel Group
        {
            get { return GetValue(x => x.Group); }
            set { SetValue(x => x.Group, value); }
        }

        public Guid ArmoryDeviceGroupId
        {
            // Returns Guid.Empty for a device with no group, so callers can tell ungrouped devices
            // apart without a null check.
            get
            {
                if (Group != null)
                    return Group.Id;

                return Guid.Empty;
            }
        }

        public string GroupName => Group != null ? Group.Name : null;

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            // Changing the type can change ping availability: a target with only an RS-485 address
            // can be pinged, but the same device retyped as a non-target cannot.
            set { SetValue(c => c.DeviceType, value, c => c.DeviceTypeName, c => c.IsHostDevice, c => c.CanPing); }
        }

        public string DeviceTypeName { get { return DeviceType.ToName(); } }

        public string DeviceName
        {
            get { return GetValue(c => c.DeviceName); }
            set { SetValue(c => c.DeviceName, value); }
        }

        public string PlayerName
        {
            get { return GetValue(c => c.PlayerName); }
            set { SetValue(c => c.PlayerName, value); }
        }

        public string ZigbeeAddress
        {
            get { return GetValue(c => c.ZigbeeAddress); }
            // Clearing the Zigbee address disables ping unless the device is a target with an
            // RS-485 address.
            set { SetValue(c => c.ZigbeeAddress, value, c => c.HasZigbeeAddress, c => c.CanPing); }
        }

        public bool HasZigbeeAddress { get { return !string.IsNullOrEmpty(ZigbeeAddress); } }

        public string ZigbeeChannel
        {
            get { return GetValue(c => c.ZigbeeChannel); }
            set { SetValue(c => c.ZigbeeChannel, value); }
        }

        public string Rs485Address
        {
            get { return GetValue(c => c.Rs485Address); }
            set { SetValue(c => c.Rs485Address, value, c => c.HasRs485Address); }
        }

        public bool HasRs485Address { get { return !string.IsNullOrEmpty(Rs485Address); } }

        public string RfidAddress
        {
            get { return GetValue(c => c.RfidAddress); }
            set
            {
                SetValue(c => c.RfidAddress, value, c => c.HasRfidAddress, c => c.CanPing);
                // Unlike the other address setters, this one also calls the static
                // RelayCommand.FireCanExecuteChanged after storing the value.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public bool HasRfidAddress { get { return !string.IsNullOrEmpty(RfidAddress); } }

        public string InfraredAddress
        {
            get { return GetValue(c => c.InfraredAddress); }
            set { SetValue(c => c.InfraredAddress, value); }
        }

        public string MacAddress
        {
            get { return GetValue(c => c.MacAddress); }
            set { SetValue(c => c.MacAddress, value); }
        }

        /// <summary>
        /// Command to used to delete the armory device from the facility
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return GetValue(c => c.DeleteCommand); }
            set { SetValue(c => c.DeleteCommand, value); }
        }

        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        public bool CanPing
        {
            // Null and empty strings both count as no address. Example: ZigbeeAddress "" and
            // Rs485Address "5" gives true for a Target and false for any other device type.
            get { return (HasZigbeeAddress || (HasRs485Address && DeviceType == DeviceType.Target)); }
        }

        /// <summary>
        /// Beeps over Zigbee; a target with only an RS-485 address blinks with its IR off instead,
        /// so it can be found without registering hits.
        /// </summary>
        private void Ping()
        {
            // Zigbee takes precedence, so a device with both addresses only gets ServerBeep. The
            // else-if repeats CanPing's condition, so calling this when ping is not allowed sends
            // nothing.
            if (HasZigbeeAddress)
                new ServerBeep(ZigbeeAddress).Send();
            else if (HasRs485Address && DeviceType == DeviceType.Target)
                new ServerTargetAdjust(Rs485Address) { IRState = IRState.Off, LEDMode = LEDMode.Blink, LEDParameter = 1, SpeakerMode = SpeakerMode.Beep, SpeakerParamater = 1 }.Send();
        }

        /// <summary>
        /// Command to be issues when assigning an RFID to this device
        /// </summary>
        public ICommand AssignRfidCommand
        {
            get { return GetValue(c => c.AssignRfidCommand); }
            set { SetValue(c => c.AssignRfidCommand, value); }
        }

        /// <summary>
        /// Command to used to cancel the RFID edit
        /// </summary>
        public ICommand CancelRfidEditCommand
        {
            get { return GetValue(c => c.CancelRfidEditCommand); }
            set { SetValue(c => c.CancelRfidEditCommand, value); }
        }

        public Guid? GameModeTeamRoleId
        {
            get { return GetValue(c => c.GameModeTeamRoleId); }
            set { SetValue(c => c.GameModeTeamRoleId, value); }
        }

        public bool IsHostDevice
        {
            get
            {
                // A device type counts as a host type when its DeviceType member carries
                // HostDeviceAttribute. The lookup runs again on every read.
                return EnumHelper.GetEnumsWithAttribute<DeviceType>(typeof(HostDeviceAttribute)).Contains(DeviceType);
            }
        }

        public Guid? CustomGameModeTeamRoleId
        {
            get { return GetValue(c => c.CustomGameModeTeamRoleId); }
            set { SetValue(c => c.CustomGameModeTeamRoleId, value); }
        }

        public Guid? HighVolumeGameModeTeamRoleId
        {
            get { return GetValue(c => c.HighVolumeGameModeTeamRoleId); }
            set { SetValue(c => c.HighVolumeGameModeTeamRoleId, value); }
        }

        public TargetType? TargetType
        {
            get { return GetValue(c => c.TargetType); }
            set { SetValue(c => c.TargetType, value); }
        }

        public int? TargetOrder
        {
            get { return GetValue(c => c.TargetOrder); }
            set { SetValue(c => c.TargetOrder, value); }
        }

        public TeamColor Color
        {
            // A device with no group reports Blue.
            get { return Group != null ? Group.TeamColor : TeamColor.Blue; }
        }

        public Guid? BarracksId
        {
            get { return GetValue(c => c.BarracksId); }
            set { SetValue(c => c.BarracksId, value); }
        }

        public DateTime? LastUpdated
        {
            get { return GetValue(c => c.LastUpdated); }
            set { SetValue(c => c.LastUpdated, value); }
        }

        public Guid FacilityId
        {
            get { return GetValue(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public string ApplicationVersion
        {
            get { return GetValue(c => c.ApplicationVersion); }
            set { SetValue(c => c.ApplicationVersion, value); }
        }

        public string BootloaderVersion
        {
            get { return GetValue(c => c.BootloaderVersion); }
            set { SetValue(c => c.BootloaderVersion, value); }
        }

        public string CommunicationProcessorVersion
        {
            get { return GetValue(c => c.CommunicationProcessorVersion); }
            set { SetValue(c => c.CommunicationProcessorVersion, value); }
        }

        public string GraphicsVersion
        {
            get { return GetValue(c => c.GraphicsVersion); }
            set { SetValue(c => c.GraphicsVersion, value); }
        }

        public string AudioVersion
        {
            get { return GetValue(c => c.AudioVersion); }
            set { SetValue(c => c.AudioVersion, value); }
        }

        public bool IsSelected
        {
            get { return GetValue(c => c.IsSelected); }
            set { SetValue(c => c.IsSelected, value); }
        }

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set { SetValue(c => c.Mileage, value); }
        }

        public short ShootingGalleryTeamColorId
        {
            get;
            private set;
        }

        public bool IsShootingGalleryEquipment
        {
            get;
            private set;
        }

        public void SendAcceptClient()
        {
            // Sent to ZigbeeAddress as it stands. This method has no RS-485 path.
            new ServerSyncResponse(ZigbeeAddress).Send();
        }

        public void SendForceSync()
        {
            // Uses SendRepeated with the shown arguments instead of the single Send that
            // SendAcceptClient uses.
            new ServerForceSync(ZigbeeAddress, false).SendRepeated(20, 2);
        }

        /// <summary>
        /// A device may swap with another device in a different group, or with a group that is not
        /// its own. Any other kind of ISwapTagObject returns false. Example: device in group A with
        /// device in group B gives true, but with group A itself gives false. Two ungrouped devices
        /// both have a null Group, so they cannot swap.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            var armoryDeviceViewModel = swapWith as ArmoryDeviceViewModel;
            if (armoryDeviceViewModel != null)
                return armoryDeviceViewModel.Group != Group;

            var deviceGroupViewModel = swapWith as ArmoryDeviceGroupViewModel;
            return deviceGroupViewModel != null && deviceGroupViewModel != Group;
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            // A swap involving a device never continues past the first exchange.
            return false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the name, type, addresses and version fields from a stored device. It leaves
        /// Id, FacilityId, Group, PlayerName, the role ids, TargetType, TargetOrder and Mileage
        /// untouched. Values go through the normal setters, so their dependent properties are
        /// passed along as well.
        /// </summary>
        public void CopyFrom(IArmoryDevice armoryDevice)
        {
            ApplicationVersion = armoryDevice.ApplicationVersion;
            AudioVersion = armoryDevice.AudioVersion;
            BarracksId = armoryDevice.BarracksId;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            DeviceName = armoryDevice.DeviceName;
            DeviceType = armoryDevice.DeviceType;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            InfraredAddress = armoryDevice.InfraredAddress;
            LastUpdated = armoryDevice.LastUpdated;
            MacAddress = armoryDevice.MacAddress;
            RfidAddress = armoryDevice.RfidAddress;
            Rs485Address = armoryDevice.Rs485Address;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
        }

        /// <summary>
        /// The USB source uses different member names. FileVersion fills GraphicsVersion,
        /// LoaderVersion fills BootloaderVersion, CommVersion fills CommunicationProcessorVersion,
        /// ShortRangeRadioFrequencyId fills InfraredAddress, and ZigbeeId fills ZigbeeAddress.
        /// Name, RFID, RS-485 and MAC values are kept, and Mileage is set only by this overload.
        /// </summary>
        public void CopyFrom(IUsbArmoryDevice armoryDevice)
        {
            ApplicationVersion = armoryDevice.ApplicationVersion;
            AudioVersion = armoryDevice.AudioVersion;
            GraphicsVersion = armoryDevice.FileVersion;
            BootloaderVersion = armoryDevice.LoaderVersion;
            CommunicationProcessorVersion = armoryDevice.CommVersion;
            DeviceType = armoryDevice.DeviceType;
            InfraredAddress = armoryDevice.ShortRangeRadioFrequencyId;
            ZigbeeAddress = armoryDevice.ZigbeeId;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
            Mileage = armoryDevice.Mileage;
        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// Dereferences other without a null check. In the shown code it is reached only from
        /// Equals(object) after the null and type checks.
        /// </summary>
        protected bool Equals(ArmoryDeviceViewModel other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so an instance of a derived type is not equal
            // even when its Id matches.
            if (obj.GetType() != GetType()) return false;
            return Equals((ArmoryDeviceViewModel)obj);
        }

        public override int GetHashCode()
        {
            // Hashes Id only, in step with Equals. Id has a private setter and is assigned only in
            // the constructors, so the hash stays the same while the instance sits in a hashed
            // collection.
            return Id.GetHashCode();
        }
        #endregion
    }
}
