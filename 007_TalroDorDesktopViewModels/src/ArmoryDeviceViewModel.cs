/*
 * Represents one armory device as a bindable desktop view model: its identity, firmware versions,
 * radio and wired addresses, group membership and UI commands. Instances come only from the nested
 * Builder, which collects values from a stored ArmoryDevice, a TargetViewModel, a USB device or a
 * discovery event and hands them to the private constructor in one pass. After that, the CopyFrom
 * overloads refresh subsets of fields from newer sources, and ToArmoryDevice turns the model back
 * into a data record. Ping, force-sync and accept messages go out over Zigbee or RS485 using the
 * stored addresses, and equality and hashing depend only on Id.
 */
using System;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Web.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.RS485.Target.Messages;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Besides holding device values, the class takes part in drag-and-swap between groups
    /// (ISwapTagObject) and exposes group and status data to reservation and status-indicator
    /// views.
    /// </summary>
    public class ArmoryDeviceViewModel : BaseViewModel<ArmoryDeviceViewModel>, ISwapTagObject, IReservationDevice, IArmoryDeviceStatusIndicatorModel
    {
        /// <summary>
        /// Only Builder.Build calls this, so every instance starts from a builder.
        /// ArmoryDeviceGroupId, Group and IpAddress are not set here and keep their defaults until
        /// assigned later.
        /// </summary>
        private ArmoryDeviceViewModel(Builder builder)
        {
            //NOTE: we use the constructor to initialize all the 
            //properties so that baseproperty.hasChanges is 
            //never triggered between the parts.

            Id = builder.Id;
            DeviceType = builder.DeviceType;
            DeviceName = builder.DeviceName;
            PlayerName = builder.PlayerName;
            DeleteCommand = builder.DeleteCommand;
            AssignRfidCommand = builder.AssignRfidCommand;
            FacilityId = builder.FacilityId;
            TargetType = builder.TargetType;
            TargetOrder = builder.TargetOrder;
            BarracksId = builder.BarracksId;
            LastUpdated = builder.LastUpdated;
            ApplicationVersion = builder.ApplicationVersion;
            BootloaderVersion = builder.BootloaderVersion;
            GraphicsVersion = builder.GraphicsVersion;
            AudioVersion = builder.AudioVersion;
            CommunicationProcessorVersion = builder.CommunicationProcessorVersion;
            ZigbeeChannel = builder.ZigbeeChannel;
            ZigbeeAddress = builder.ZigbeeAddress;
            RfidAddress = builder.RfidAddress;
            InfraredAddress = builder.InfraredAddress;
            Rs485Address = builder.Rs485Address;
            MacAddress = builder.MacAddress;
            Mileage = builder.Mileage;
            IsEnabled = builder.IsEnabled;
            RfidMode = builder.RfidMode;
            AntennaPower = builder.AntennaPower;
            GameModeTeamRoleId = builder.GameModeTeamRoleId;
            CustomGameModeTeamRoleId = builder.CustomGameModeTeamRoleId;
            HighVolumeGameModeTeamRoleId = builder.HighVolumeGameModeTeamRoleId;
            PairedArmoryDeviceId = builder.PairedArmoryDeviceId;            
            BarracksLocalId = builder.BarracksLocalId;
            SetLocalId = builder.SetLocalId;
            // PingCommand's can-execute predicate reads CanPing live, so whether it is enabled
            // follows the current addresses and DeviceType rather than the values at construction.
            PingCommand = new RelayCommand(p => Ping(), p => CanPing);
            SelectCommand = new RelayCommand(p => Select());
            // Deselect is passed as a method group because it already has the object parameter
            // that RelayCommand expects; Ping and Select are wrapped in lambdas that discard the
            // parameter.
            DeselectCommand = new RelayCommand(Deselect);
        }

        public double AntennaPower
        {
            get { return GetValue(c => c.AntennaPower); }
            set { SetValue(c => c.AntennaPower, value); }
        }

        public string ApplicationVersion
        {
            get { return GetValue(c => c.ApplicationVersion); }
            set { SetValue(c => c.ApplicationVersion, value); }
        }

        /// <summary>
        /// Kept separate from Group so that a group id can exist without a loaded group object; the
        /// Group setter overwrites it with the group's Id.
        /// </summary>
        public Guid ArmoryDeviceGroupId
        {
            get { return GetValue(x => x.ArmoryDeviceGroupId); }
            set { SetValue(x => x.ArmoryDeviceGroupId, value); }
        }

        public ICommand AssignRfidCommand
        {
            get { return GetValue(c => c.AssignRfidCommand); }
            set { SetValue(c => c.AssignRfidCommand, value); }
        }

        public string AudioVersion
        {
            get { return GetValue(c => c.AudioVersion); }
            set { SetValue(c => c.AudioVersion, value); }
        }

        public Guid? BarracksId
        {
            get { return GetValue(c => c.BarracksId); }
            set { SetValue(c => c.BarracksId, value); }
        }

        /// <summary>
        /// Plain auto-property, not kept through GetValue/SetValue like most properties here.
        /// SetLocalId, Id and IsEnabled are also auto-properties.
        /// </summary>
        public short BarracksLocalId { get; set; }

        public string BootloaderVersion
        {
            get { return GetValue(c => c.BootloaderVersion); }
            set { SetValue(c => c.BootloaderVersion, value); }
        }

        public ICommand CancelRfidEditCommand
        {
            get { return GetValue(c => c.CancelRfidEditCommand); }
            set { SetValue(c => c.CancelRfidEditCommand, value); }
        }

        /// <summary>
        /// A device can be pinged when it has a Zigbee address and is neither an Ethernet nor a TCP
        /// CCM, or when it is a hit-zone target with an RS485 address. For example, a HitZoneTarget
        /// with only Rs485Address set gives true through the second branch, and an EthernetCcm with
        /// a Zigbee address gives false.
        /// </summary>
        public bool CanPing
        {
            get
            {
                return (HasZigbeeAddress && DeviceType != DeviceType.EthernetCcm && DeviceType != DeviceType.TcpCcm)
                       || (HasRs485Address && DeviceType == DeviceType.HitZoneTarget);
            }
        }

        /// <summary>
        /// Computed from the group on every read, so a device without a group shows as Gray.
        /// </summary>
        public TeamColor Color
        {
            get { return Group == null ? TeamColor.Gray : Group.TeamColor; }
        }

        public string CommunicationProcessorVersion
        {
            get { return GetValue(c => c.CommunicationProcessorVersion); }
            set { SetValue(c => c.CommunicationProcessorVersion, value); }
        }

        public Guid? CustomGameModeTeamRoleId
        {
            get { return GetValue(c => c.CustomGameModeTeamRoleId); }
            set { SetValue(c => c.CustomGameModeTeamRoleId, value); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue(c => c.DeleteCommand); }
            set { SetValue(c => c.DeleteCommand, value); }
        }

        public string DeviceName
        {
            get { return GetValue(c => c.DeviceName); }
            set
            {
                // Null, empty or whitespace-only names are ignored, so the previous name stays.
                // For example, "   " trims to "" and is dropped, and a CopyFrom with a blank name
                // leaves DeviceName unchanged.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => c.DeviceName, value);
            }
        }

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            set
            {
                // DeviceTypeName, IsHostDevice and CanPing are computed from DeviceType, so they
                // are passed with the new value.
                SetValue(c => c.DeviceType, value,
                c => c.DeviceTypeName,
                c => c.IsHostDevice,
                c=>c.CanPing);
            }
        }

        /// <summary>
        /// Has no backing value; it is derived from DeviceType through the ToName extension each
        /// time it is read.
        /// </summary>
        public string DeviceTypeName
        {
            get { return DeviceType.ToName(); }
        }

        public Guid FacilityId
        {
            get { return GetValue(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public Guid? GameModeTeamRoleId
        {
            get { return GetValue(c => c.GameModeTeamRoleId); }
            set { SetValue(c => c.GameModeTeamRoleId, value); }
        }

        public string GraphicsVersion
        {
            get { return GetValue(c => c.GraphicsVersion); }
            set { SetValue(c => c.GraphicsVersion, value); }
        }

        public ArmoryDeviceGroupViewModel Group
        {
            get { return GetValue(x => x.Group); }
            // The group's Id is copied into ArmoryDeviceGroupId right after the group is stored,
            // so both stay matched when a group is assigned.
            set
            {
                SetValue(x => x.Group, value);
                ArmoryDeviceGroupId = value.Id;
            }
        }

        /// <summary>
        /// An empty string counts as no address, the same as null; the same rule holds for the
        /// RS485 and Zigbee checks below.
        /// </summary>
        public bool HasRfidAddress
        {
            get { return !string.IsNullOrEmpty(RfidAddress); }
        }

        public bool HasRs485Address
        {
            get { return !string.IsNullOrEmpty(Rs485Address); }
        }

        public bool HasZigbeeAddress
        {
            get { return !string.IsNullOrEmpty(ZigbeeAddress); }
        }

        public Guid? HighVolumeGameModeTeamRoleId
        {
            get { return GetValue(c => c.HighVolumeGameModeTeamRoleId); }
            set { SetValue(c => c.HighVolumeGameModeTeamRoleId, value); }
        }

        public Guid Id { get; set; }

        public string InfraredAddress
        {
            get { return GetValue(c => c.InfraredAddress); }
            set { SetValue(c => c.InfraredAddress, value); }
        }

        public string IpAddress
        {
            get { return GetValue(c => c.IpAddress); }
            set { SetValue(c => c.IpAddress, value); }
        }

        /// <summary>
        /// Implemented explicitly, so it can be reached only through IReservationDevice. It returns
        /// null when the device has no group.
        /// </summary>
        string IReservationDevice.GroupName
        {
            get { return Group == null ? null : Group.Name; }
        }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Worked out from DeviceType by an extension method, which is why the DeviceType setter
        /// lists it as dependent.
        /// </summary>
        public bool IsHostDevice
        {
            get { return DeviceType.IsHostDevice(); }
        }

        public bool IsSelected
        {
            get { return GetValue(c => c.IsSelected); }
            set
            {
                SetValue(c => c.IsSelected, value);
            }
        }

        public DateTime? LastUpdated
        {
            get { return GetValue(c => c.LastUpdated); }
            set { SetValue(c => c.LastUpdated, value); }
        }

        public string MacAddress
        {
            get { return GetValue(c => c.MacAddress); }
            set { SetValue(c => c.MacAddress, value); }
        }

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set { SetValue(c => c.Mileage, value); }
        }

        public Guid? PairedArmoryDeviceId
        {
            get { return GetValue(c => c.PairedArmoryDeviceId); }
            set { SetValue(c => c.PairedArmoryDeviceId, value); }
        }

        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        public string PlayerName
        {
            get { return GetValue(c => c.PlayerName); }
            set { SetValue(c => c.PlayerName, value); }
        }

        public string RfidAddress
        {
            get { return GetValue(c => c.RfidAddress); }
            set
            {
                // HasRfidAddress and CanPing are passed as dependents of the RFID address.
                SetValue(c => c.RfidAddress, value, c => c.HasRfidAddress, c => c.CanPing);
                // RelayCommand's static FireCanExecuteChanged is raised after the address changes,
                // so command buttons whose availability depends on device state are checked again.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public RfidMode RfidMode
        {
            get { return GetValue(c => c.RfidMode); }
            set { SetValue(c => c.RfidMode, value); }
        }

        public string Rs485Address
        {
            get { return GetValue(c => c.Rs485Address); }
            set
            {
                // Only HasRs485Address is passed here as a dependent, while the Zigbee setter also
                // passes CanPing.
                SetValue(c => c.Rs485Address, value, c => c.HasRs485Address);
            }
        }

        public ICommand SelectCommand
        {
            get { return GetValue(c => c.SelectCommand); }
            set { SetValue(c => c.SelectCommand, value); }
        }

        public short SetLocalId { get; set; }

        public int? TargetOrder
        {
            get { return GetValue(c => c.TargetOrder); }
            set { SetValue(c => c.TargetOrder, value); }
        }

        public TargetType? TargetType
        {
            get { return GetValue(c => c.TargetType); }
            set { SetValue(c => c.TargetType, value); }
        }

        public string ZigbeeAddress
        {
            get { return GetValue(c => c.ZigbeeAddress); }
            // A new Zigbee address changes HasZigbeeAddress and CanPing, and both are passed with
            // the value.
            set { SetValue(c => c.ZigbeeAddress, value, c => c.HasZigbeeAddress, c => c.CanPing); }
        }

        public string ZigbeeChannel
        {
            get { return GetValue(c => c.ZigbeeChannel); }
            set { SetValue(c => c.ZigbeeChannel, value); }
        }

        public ICommand DeselectCommand
        {
            get { return GetValue(c => c.DeselectCommand); }
            set { SetValue(c => c.DeselectCommand, value); }
        }

        /// <summary>
        /// Always clears the selection, unlike Select, which toggles it.
        /// </summary>
        private void Deselect(object obj)
        {
            IsSelected = false;
        }

        /// <summary>
        /// A device can swap with another device only when they belong to different groups, and
        /// with a group only when that group is not its own. Two ungrouped devices compare null
        /// with null and return false. Any other kind of swap object also returns false.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            if (swapWith is ArmoryDeviceViewModel)
            {
                var model = swapWith as ArmoryDeviceViewModel;
                return model.Group != Group;
            }
            if (swapWith is ArmoryDeviceGroupViewModel)
            {
                var model = swapWith as ArmoryDeviceGroupViewModel;
                return model != Group;
            }
            return false;
        }

        /// <summary>
        /// Refreshes the model from a stored record in place, keeping Id, FacilityId, Group, the
        /// team role ids, TargetType, TargetOrder, IsEnabled and IpAddress. Because the property
        /// setters are used, DeviceName still ignores a blank value.
        /// </summary>
        public void CopyFrom(ArmoryDevice armoryDevice)
        {
            ApplicationVersion = armoryDevice.ApplicationVersion;
            AudioVersion = armoryDevice.AudioVersion;
            BarracksId = armoryDevice.BarracksId;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            DeviceName = armoryDevice.DeviceName;
            PlayerName = armoryDevice.PlayerName;
            // Setting DeviceType here also refreshes DeviceTypeName, IsHostDevice and CanPing
            // through the dependents listed in its setter.
            DeviceType = armoryDevice.DeviceType;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            InfraredAddress = armoryDevice.InfraredAddress;
            LastUpdated = armoryDevice.LastUpdated;
            MacAddress = armoryDevice.MacAddress;
            RfidAddress = armoryDevice.RfidAddress;
            Rs485Address = armoryDevice.Rs485Address;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
            RfidMode = armoryDevice.RfidMode;
            AntennaPower = armoryDevice.AntennaPower;
            SetLocalId = armoryDevice.SetLocalId;
            BarracksLocalId = armoryDevice.BarracksLocalId;
        }

        /// <summary>
        /// The USB device uses different names, and the mapping is FileVersion to GraphicsVersion,
        /// LoaderVersion to BootloaderVersion, CommVersion to CommunicationProcessorVersion,
        /// ShortRangeRadioFrequencyId to InfraredAddress, ZigbeeId to ZigbeeAddress and LocalId to
        /// SetLocalId.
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
            SetLocalId = armoryDevice.LocalId;
        }

        /// <summary>
        /// The type is forced to EthernetCcm whatever it was before, so after this call CanPing is
        /// false even when a Zigbee address is copied in.
        /// </summary>
        public void CopyFrom(IEthernetCcmArmoryDevice armoryDevice)
        {
            DeviceName = armoryDevice.DeviceName;
            DeviceType = DeviceType.EthernetCcm;
            IsEnabled = armoryDevice.IsEnabled;
            IpAddress = armoryDevice.IpAddress;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
        }

        /// <summary>
        /// A hallway discovery event carries only the application version and MAC address, so only
        /// those two fields are updated.
        /// </summary>
        public void CopyFrom(TalroDor.Desktop.ViewModels.EventArguments.RfidHallwayFoundEventArgs rfidHallwayFoundEventArgs)
        {
            ApplicationVersion = rfidHallwayFoundEventArgs.ApplicationVersion;
            MacAddress = rfidHallwayFoundEventArgs.MacAddress;
        }

        /// <summary>
        /// EMV reader and printer discovery events both update the MAC and IP address and nothing
        /// else.
        /// </summary>
        public void CopyFrom(TalroDor.Desktop.ViewModels.EventArguments.EmvReaderFoundEventArgs args)
        {
            MacAddress = args.MacAddress;
            IpAddress = args.IpAddress;
        }

        public void CopyFrom(TalroDor.Desktop.ViewModels.EventArguments.PrinterFoundEventArgs args)
        {
            MacAddress = args.MacAddress;
            IpAddress = args.IpAddress;
        }

        /// <summary>
        /// A USB CCM connection supplies the application and bootloader versions and the Zigbee
        /// address, and the Zigbee setter then updates HasZigbeeAddress and CanPing.
        /// </summary>
        public void CopyFrom(UsbCcmConnectedEventArgs usbCcmConnectedEventArgs)
        {
            ApplicationVersion = usbCcmConnectedEventArgs.ApplicationVersion;
            BootloaderVersion = usbCcmConnectedEventArgs.BootloaderVersion;
            ZigbeeAddress = usbCcmConnectedEventArgs.ZigbeeAddress;
        }

        /// <summary>
        /// Objects are equal only when they have exactly the same runtime type, so a subclass
        /// instance never equals a base instance even with the same Id, and then the comparison
        /// falls to the protected Id check.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((ArmoryDeviceViewModel)obj);
        }

        /// <summary>
        /// The hash uses Id alone, which matches Equals. Because Id has a public setter, changing
        /// it while the object is in a hashed collection moves it to a different bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Builds a ServerSyncResponse addressed to this device's Zigbee address and sends it once.
        /// </summary>
        public void SendAcceptClient()
        {
            var command = new ServerSyncResponse(ZigbeeAddress);
            command.Send();
        }

        /// <summary>
        /// Sends a ServerForceSync to the Zigbee address, using SendRepeated with the values 20 and
        /// 2 as set here, in place of a single Send.
        /// </summary>
        public void SendForceSync()
        {
            var command = new ServerForceSync(ZigbeeAddress, false);
            command.SendRepeated(20, 2);
        }
        
        /// <summary>
        /// Always returns false, so a swap stops after one exchange no matter what it was swapped
        /// with.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return false;
        }       

        /// <summary>
        /// Builds a new data record from the current values, without IpAddress,
        /// PairedArmoryDeviceId and the three team role ids, which have no counterpart here.
        /// </summary>
        public TalroDor.Data.ArmoryDevice ToArmoryDevice()
        {
            var armoryDevice = new Data.ArmoryDevice
            {
                Id = Id,
                ArmoryDeviceGroupId = ArmoryDeviceGroupId,
                ApplicationVersion = ApplicationVersion,
                AudioVersion = AudioVersion,
                BarracksId = BarracksId,
                BootloaderVersion = BootloaderVersion,
                CommunicationProcessorVersion = CommunicationProcessorVersion,
                DeviceName = DeviceName,
                DeviceType = DeviceType,
                FacilityId = FacilityId,
                GraphicsVersion = GraphicsVersion,
                InfraredAddress = InfraredAddress,
                LastUpdated = LastUpdated,
                MacAddress = MacAddress,
                Mileage = Mileage,
                PlayerName = PlayerName,
                RfidAddress = RfidAddress,
                Rs485Address = Rs485Address,
                TargetOrder = TargetOrder,
                TargetType = TargetType,
                ZigbeeAddress = ZigbeeAddress,
                ZigbeeChannel = ZigbeeChannel,
                IsEnabled = IsEnabled,
                RfidMode = RfidMode,
                AntennaPower = AntennaPower,
                SetLocalId = SetLocalId,
                BarracksLocalId = BarracksLocalId
            };

            // The group object is attached only when one is loaded. ArmoryDeviceGroupId is still
            // copied above, so a record without a loaded group keeps its group id.
            if (Group != null)
            {
                armoryDevice.ArmoryDeviceGroup = Group.ToArmoryDeviceGroup();
            }

            return armoryDevice;
        }

        /// <summary>
        /// Used by the override after the exact type check, so other is non-null and has the same
        /// type by the time this runs.
        /// </summary>
        protected bool Equals(ArmoryDeviceViewModel other)
        {
            return Id.Equals(other.Id);
        }

        /// <summary>
        /// Zigbee is tried first, so a device with both a Zigbee and an RS485 address beeps over
        /// Zigbee. The RS485 branch applies only to hit-zone targets, matching the second part of
        /// CanPing.
        /// </summary>
        private void Ping()
        {
            if (HasZigbeeAddress)
                new ServerBeep(ZigbeeAddress).Send();
            else if (HasRs485Address && DeviceType == DeviceType.HitZoneTarget)
            {
                // The RS485 ping is a target-adjust message with IR off, LEDs blinking and the
                // speaker playing a sound, so the target can be seen and heard. Both parameters
                // are set to 1.
                var command = new ServerTargetAdjust(Rs485Address)
                {
                    IRState = IRState.Off,
                    LEDMode = LEDMode.Blink,
                    LEDParameter = 1,
                    SpeakerMode = SpeakerMode.Sound,
                    SpeakerParamater = 1
                };
                command.Send();
            }
        }

        /// <summary>
        /// Each call flips the selection, so executing SelectCommand twice brings it back to where
        /// it started.
        /// </summary>
        private void Select()
        {
            IsSelected = !IsSelected;
        }

        /// <summary>
        /// Gathers values through chained Set methods and passes them to the private view-model
        /// constructor in Build. Later calls overwrite earlier ones, so the order of calls decides
        /// which source wins for fields that more than one setter touches.
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// The address a wired target reports before it has been given its own; discovery hits
            /// that carry it are readdressed in GetSourceAddressOrUniqueAddress.
            /// </summary>
            public const string DefaultSourceAddress = "TARGET1";

            /// <summary>
            /// The two commands are fixed for the builder's lifetime. Id starts as a new Guid and
            /// is replaced only by SetArmoryDevice or SetTargetViewModel, so devices built from
            /// discovery events or USB data get a fresh identity.
            /// </summary>
            public Builder(ICommand deleteCommand, ICommand assignRfidCommand)
            {
                DeleteCommand = deleteCommand;
                AssignRfidCommand = assignRfidCommand;
                Id = Guid.NewGuid();
            }

            public double AntennaPower { get; private set; }

            public string ApplicationVersion { get; private set; }

            public ICommand AssignRfidCommand { get; }

            public string AudioVersion { get; private set; }

            public Guid? BarracksId { get; private set; }

            public short BarracksLocalId { get; private set; }

            public string BootloaderVersion { get; private set; }

            public string CommunicationProcessorVersion { get; private set; }

            public Guid? CustomGameModeTeamRoleId { get; private set; }

            public ICommand DeleteCommand { get; }

            public string DeviceName { get; private set; }
            public string PlayerName { get; private set; }

            public DeviceType DeviceType { get; private set; }

            public Guid FacilityId { get; private set; }

            public Guid? GameModeTeamRoleId { get; private set; }

            public string GraphicsVersion { get; private set; }

            public Guid? HighVolumeGameModeTeamRoleId { get; private set; }

            public Guid Id { get; private set; }

            public string InfraredAddress { get; private set; }

            public bool IsEnabled { get; private set; }

            public DateTime? LastUpdated { get; private set; }

            public string MacAddress { get; private set; }

            public long? Mileage { get; private set; }

            public Guid? PairedArmoryDeviceId { get; private set; }

            public string RfidAddress { get; private set; }

            public RfidMode RfidMode { get; private set; }

            public string Rs485Address { get; private set; }

            public short SetLocalId { get; private set; }

            public int? TargetOrder { get; private set; }

            public TargetType? TargetType { get; private set; }

            public string ZigbeeAddress { get; private set; }

            public string ZigbeeChannel { get; private set; }

            public ArmoryDeviceViewModel Build()
            {
                return new ArmoryDeviceViewModel(this);
            }

            /// <summary>
            /// Copies every stored field of the record, including its Id. TargetType is assigned
            /// first and SetDeviceType runs later, so for a SmartFireSafetyTarget or HitZoneTarget
            /// the stored TargetType is replaced by Pedestal.
            /// </summary>
            public Builder SetArmoryDevice(ArmoryDevice armoryDevice)
            {
                Id = armoryDevice.Id;
                TargetType = armoryDevice.TargetType;
                TargetOrder = armoryDevice.TargetOrder;
                BarracksId = armoryDevice.BarracksId;
                LastUpdated = armoryDevice.LastUpdated;
                SetFacilityId(armoryDevice.FacilityId);
                ApplicationVersion = armoryDevice.ApplicationVersion;
                BootloaderVersion = armoryDevice.BootloaderVersion;
                GraphicsVersion = armoryDevice.GraphicsVersion;
                AudioVersion = armoryDevice.AudioVersion;
                CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
                ZigbeeChannel = armoryDevice.ZigbeeChannel;
                SetZigbeeAddress(armoryDevice.ZigbeeAddress);
                RfidAddress = armoryDevice.RfidAddress;
                InfraredAddress = armoryDevice.InfraredAddress;
                Rs485Address = armoryDevice.Rs485Address;
                SetMacAddress(armoryDevice.MacAddress);
                Mileage = armoryDevice.Mileage;
                IsEnabled = armoryDevice.IsEnabled;
                RfidMode = armoryDevice.RfidMode;
                AntennaPower = armoryDevice.AntennaPower;
                SetFacilityId(armoryDevice.FacilityId);
                SetDeviceType(armoryDevice.DeviceType);
                DeviceName = armoryDevice.DeviceName;
                PlayerName = armoryDevice.PlayerName;
                BarracksLocalId = armoryDevice.BarracksLocalId;
                SetLocalId = armoryDevice.SetLocalId;
                return this;
            }

            /// <summary>
            /// Turns an RS485 discovery reply into a hit-zone target. The count fills the default
            /// display name, so for example a count of 3 formats DefaultTargetName with 3.
            /// Resolving the address may send a readdress command and throw if that fails.
            /// </summary>
            public Builder SetClientDiscoveryHit(ClientDiscoveryHit clientDiscoveryHit, int count)
            {
                string address = GetSourceAddressOrUniqueAddress(clientDiscoveryHit.SourceAddress);
                SetRs485Address(address);
                SetDeviceType(DeviceType.HitZoneTarget);
                DeviceName = DisplayResources.DefaultTargetName.FormatWith(count);
                return this;
            }

            /// <summary>
            /// Smart fire-safety and hit-zone targets always get the Pedestal target type, while
            /// other types leave TargetType as it was. For example, SetDeviceType(HitZoneTarget) on
            /// a builder whose TargetType is null makes it Pedestal.
            /// </summary>
            public Builder SetDeviceType(DeviceType deviceType)
            {
                DeviceType = deviceType;

                if (DeviceType.SmartFireSafetyTarget.Equals(deviceType)
                    || DeviceType.HitZoneTarget.Equals(deviceType))
                {
                    TargetType = global::PelbeNo.Common.Enums.TargetType.Pedestal;
                }

                return this;
            }

            public Builder SetFacilityId(Guid facilityId)
            {
                FacilityId = facilityId;
                return this;
            }

            public Builder SetMacAddress(string macAddress)
            {
                MacAddress = macAddress;
                return this;
            }

            /// <summary>
            /// A newly found hallway reader starts in inventory mode with an antenna power of 25.
            /// These defaults are set only here, and later CopyFrom calls for hallway events do not
            /// touch them.
            /// </summary>
            public Builder SetRfidHallwayFoundEventArgs(TalroDor.Desktop.ViewModels.EventArguments.RfidHallwayFoundEventArgs rfidHallwayFoundEventArgs)
            {
                SetDeviceType(DeviceType.RfidHallway);
                SetMacAddress(rfidHallwayFoundEventArgs.MacAddress);
                ApplicationVersion = rfidHallwayFoundEventArgs.ApplicationVersion;
                RfidMode = RfidMode.Inventory;
                AntennaPower = 25;
                return this;
            }

            /// <summary>
            /// EMV readers and printers get their type and MAC address here. The IP address in
            /// their events is applied only later, through CopyFrom, because the builder has no IP
            /// field.
            /// </summary>
            public Builder SetEmvReaderFoundEventArgs(TalroDor.Desktop.ViewModels.EventArguments.EmvReaderFoundEventArgs args)
            {
                SetDeviceType(DeviceType.EmvReader);
                SetMacAddress(args.MacAddress);
                return this;
            }
            public Builder SetPrinterFoundEventArgs(TalroDor.Desktop.ViewModels.EventArguments.PrinterFoundEventArgs args)
            {
                SetDeviceType(DeviceType.Printer);
                SetMacAddress(args.MacAddress);
                return this;
            }

            public Builder SetRs485Address(string rs485Address)
            {
                Rs485Address = rs485Address;
                return this;
            }

            /// <summary>
            /// Works like SetArmoryDevice but also carries the three team role ids from the target
            /// view model. It does not copy IsEnabled, RfidMode, AntennaPower or the local ids, so
            /// those keep their builder values.
            /// </summary>
            public Builder SetTargetViewModel(TargetViewModel targetViewModel)
            {
                Id = targetViewModel.Id;
                GameModeTeamRoleId = targetViewModel.GameModeTeamRoleId;
                CustomGameModeTeamRoleId = targetViewModel.CustomGameModeTeamRoleId;
                HighVolumeGameModeTeamRoleId = targetViewModel.HighVolumeGameModeTeamRoleId;
                TargetType = targetViewModel.TargetType;
                TargetOrder = targetViewModel.TargetOrder;
                BarracksId = targetViewModel.BarracksId;
                LastUpdated = targetViewModel.LastUpdated;
                SetFacilityId(targetViewModel.FacilityId);
                ApplicationVersion = targetViewModel.ApplicationVersion;
                BootloaderVersion = targetViewModel.BootloaderVersion;
                GraphicsVersion = targetViewModel.GraphicsVersion;
                AudioVersion = targetViewModel.AudioVersion;
                CommunicationProcessorVersion = targetViewModel.CommunicationProcessorVersion;
                ZigbeeChannel = targetViewModel.ZigbeeChannel;
                SetZigbeeAddress(targetViewModel.ZigbeeAddress);
                RfidAddress = targetViewModel.RfidAddress;
                InfraredAddress = targetViewModel.InfraredAddress;
                Rs485Address = targetViewModel.Rs485Address;
                SetMacAddress(targetViewModel.MacAddress);
                Mileage = targetViewModel.Mileage;
                SetFacilityId(targetViewModel.FacilityId);
                // Called after TargetType is copied, so a target view model whose DeviceType is a
                // hit-zone or smart fire-safety target ends up with Pedestal whatever TargetType
                // it held.
                SetDeviceType(targetViewModel.DeviceType);
                DeviceName = targetViewModel.DeviceName;
                PlayerName = targetViewModel.PlayerName;
                return this;
            }

            /// <summary>
            /// Uses the same field mapping as the USB CopyFrom overload, but also takes the
            /// device's MacAddress.
            /// </summary>
            public Builder SetUsbArmoryDevice(IUsbArmoryDevice usbArmoryDevice)
            {
                SetDeviceType(usbArmoryDevice.DeviceType);
                SetZigbeeAddress(usbArmoryDevice.ZigbeeId);
                ZigbeeChannel = usbArmoryDevice.ZigbeeChannel;
                InfraredAddress = usbArmoryDevice.ShortRangeRadioFrequencyId;
                BootloaderVersion = usbArmoryDevice.LoaderVersion;
                CommunicationProcessorVersion = usbArmoryDevice.CommVersion;
                ApplicationVersion = usbArmoryDevice.ApplicationVersion;
                Mileage = usbArmoryDevice.Mileage;
                AudioVersion = usbArmoryDevice.AudioVersion;
                GraphicsVersion = usbArmoryDevice.FileVersion;
                MacAddress = usbArmoryDevice.MacAddress;
                SetLocalId = usbArmoryDevice.LocalId;
                return this;
            }

            /// <summary>
            /// Sets only the Zigbee address and the two versions, and leaves DeviceType at whatever
            /// an earlier call set.
            /// </summary>
            public Builder SetUsbCcmConnectedEventArgs(UsbCcmConnectedEventArgs args)
            {
                SetZigbeeAddress(args.ZigbeeAddress);
                ApplicationVersion = args.ApplicationVersion;
                BootloaderVersion = args.BootloaderVersion;
                return this;
            }

            public Builder SetZigbeeAddress(string zigbeeAddress)
            {
                ZigbeeAddress = zigbeeAddress;
                return this;
            }

            /// <summary>
            /// A reported address other than the default is returned unchanged. The default is
            /// replaced with a generated code of the same length, 7 characters for "TARGET1", and a
            /// ServerChangeSerialNumber command tells the device to take it on.
            /// </summary>
            private static string GetSourceAddressOrUniqueAddress(string address)
            {
                if (!DefaultSourceAddress.Equals(address))
                    return address;

                address = UniqueCodeHelper.Generate(DefaultSourceAddress.Length);
                SendCommandCompletedArgs completedArgs = new ServerChangeSerialNumber(DefaultSourceAddress, address).Send();
                // The generated address is used only if the device confirmed the change. Otherwise
                // an ArgumentException is thrown, so SetClientDiscoveryHit and the build that
                // depends on it are abandoned.
                if (completedArgs.Success)
                    return address;

                throw new ArgumentException("FAILED TO UPDATE WIRED TARGETS DEFAULT ADDRESS");
            }
        }
    }
}
