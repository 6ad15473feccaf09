/*
 * A view model for one shooting gallery equipment device that wraps an IArmoryDevice and gives its
 * name, team colour, score and fixed loading values to the UI and to the device-loading
 * interfaces. Drag-and-drop swaps move it between the setup page's unassigned list, its selected
 * equipment list and its paired client/equipment entries. Each swap asks the setup page view model
 * to remove it from wherever it sits, then places it in the target. A name change publishes an
 * ArmoryDeviceChangedEventArgs through the event hub unless _shouldPublish is cleared, as it is
 * while the name is refreshed from a new armory device. Armory synchronization events either
 * refresh the wrapped device or take it out of its pair.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Windows.ViewModels.Interfaces;

using TalroDor.Windows.ViewModels.Enums;

using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class ShootingGalleryEquipmentViewModel : BaseViewModel<ShootingGalleryEquipmentViewModel>, ISwapTagObject, ILoadableDevice, ICalnoNexPlayerData, IDeviceData, IArmoryDeviceStatusIndicatorModel, IShootingGalleryDevice
    {
        /// <summary>
        /// Used twice: the constructor subscribes to synchronization events on it, and
        /// PublishArmoryDeviceChangedEvent publishes name changes to it.
        /// </summary>
        readonly IEventHub _eventHub;

        /// <summary>
        /// _shouldPublish still holds its default false when Name is seeded below, so building the
        /// view model publishes no change event; it is set to true only as the last step.
        /// </summary>
        public ShootingGalleryEquipmentViewModel(IArmoryDevice armoryDevice, ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IEventHub eventHub, ShootingGalleryDeviceGroupViewModel shootingGalleryDeviceGroupViewModel)
        {
            _armoryDevice = armoryDevice;
            _shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
            _eventHub = eventHub;
            _shootingGalleryDeviceGroupViewModel = shootingGalleryDeviceGroupViewModel;

            SwapCommand = new RelayCommand(Swap, _CanSwap);

            PingCommand = new RelayCommand(PingDevice, CanPingDevice);

            DeleteCommand = new RelayCommand(Delete, CanDelete);

            EditNameCommand = new RelayCommand(EditName, CanEditName);

            DoneEditNameCommand = new RelayCommand(DoneEditName, CanDoneEditName);

            Name = _armoryDevice.DeviceName;

            // The stored colour id is cast straight to TeamColor; the TeamColor setter turns it
            // into ColorBrush, which is where the colour is actually kept.
            TeamColor = (TeamColor)_armoryDevice.ShootingGalleryTeamColorId;

            IsShootingGalleryEquipment = _armoryDevice.IsShootingGalleryEquipment;

            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            _shouldPublish = true;
        }

        public ICommand DeleteCommand { get; private set; }

        public ICommand DoneEditNameCommand { get; private set; }

        public ICommand EditNameCommand { get; private set; }

        /// <summary>
        /// Switched on by EditNameCommand and off by DoneEditNameCommand; nothing else here changes
        /// it.
        /// </summary>
        public bool IsEditingName
        {
            get { return GetValue(c => IsEditingName); }
            set { SetValue(c => c.IsEditingName, value); }
        }

        public int Score
        {
            get { return GetValue(x => x.Score); }
            set { SetValue(x => x.Score, value); }
        }

        /// <summary>
        /// Holds null until SlaveSelf or UpdateSlaveDevices assigns it; Contains and
        /// Assigned10BitId read it.
        /// </summary>
        public IEnumerable<IDeviceData> SlaveDeviceDatas
        {
            get
            {
                return _slaveDeviceDatas;
            }
        }

        /// <summary>
        /// The brushes of the team colour dictionary, offered as choices for ColorBrush.
        /// </summary>
        public static IEnumerable<Brush> AvailableColors
        {
            get
            {
                return TeamColorUtility.TeamColorToBrushDictionary.Values;
            }
        }

        public Brush ColorBrush
        {
            get { return GetValue(c => c.ColorBrush); }
            set
            {
                // TeamColor has no storage of its own and is computed from this brush, so the
                // TeamColor expression is passed along with each set.
                SetValue(c => c.ColorBrush, value, c => c.TeamColor);
            }
        }

        /// <summary>
        /// Round-trips through the brush: the setter stores value.ToBrush() and the getter converts
        /// ColorBrush back with ToTeamColor.
        /// </summary>
        public TeamColor TeamColor
        {
            get { return ColorBrush.ToTeamColor(); }
            set { ColorBrush = value.ToBrush(); }
        }

        public string DeviceTypeName
        {
            get
            {
                return DeviceType.ToName();
            }
        }

        public ICommand PingCommand { get; private set; }

        public short Assigned10BitId
        {
            // Gives 0 before any slave data is assigned, otherwise the first entry's DeviceId
            // narrowed to short; after SlaveSelf that is this object's own DeviceId.
            get { return _slaveDeviceDatas == null ? (short)0 : (short)_slaveDeviceDatas.First().DeviceId; }
        }

        public DeviceType DeviceType
        {
            get { return _armoryDevice.DeviceType; }
        }

        public string HostDeviceName
        {
            get { return _armoryDevice.DeviceName; }
        }

        public bool Ignore
        {
            get { return false; }
        }

        public string PlayerName
        {
            get { return _armoryDevice.DeviceName; }
        }

        public HostDeviceLoadingStatus? Status { get; set; }

        public string ZigbeeAddress
        {
            get { return _armoryDevice.ZigbeeAddress; }
        }

        /// <summary>
        /// These loading values are constants that do not depend on the wrapped armory device or on
        /// any setting.
        /// </summary>
        public short GetAmmoValue()
        {
            return 150;
        }

        public int GetAutoRespawnDurationMilliseconds()
        {
            return 1;
        }

        public uint GetAutoShootMilliseconds()
        {
            return 1;
        }

        public short GetHealth()
        {
            return 99;
        }

        public uint GetMaxRespawnCount()
        {
            return 0u;
        }

        /// <summary>
        /// Returns the settable TeamNumber property rather than anything derived from TeamColor.
        /// </summary>
        public byte GetTeamNumber()
        {
            return TeamNumber;
        }

        public bool IsMedic()
        {
            return false;
        }

        public bool IsRolePlayerModeNotNormal()
        {
            return false;
        }

        public bool IsReloadingMission { get; set; }

        public int DeviceRequestAttempts { get; set; }

        // The shared ILoadableDevice members this equipment has no setting for answer with none.
        bool ILoadableDevice.IsMedic => IsMedic();
        /// <summary>
        /// The uint 0 narrows to byte 0 unchanged, and the short 150 at 208 also fits the 0 to 255
        /// byte range, so both casts keep their values.
        /// </summary>
        byte ILoadableDevice.GetMaxRespawnCount() => (byte)GetMaxRespawnCount();
        short ILoadableDevice.GetRespawnHealth() => GetHealth();
        TeamColor ILoadableDevice.GetTeamColor() => TeamColor;
        byte ILoadableDevice.GetMagazineAmmoValue() => (byte)GetAmmoValue();
        IHostDeviceAmmo ILoadableDevice.GetHostDeviceAmmoSettings(byte dbMagazineCapacity) => null;
        bool ILoadableDevice.EnableSmgEasyReload => false;
        IEnumerable<ISlaveDevice> ILoadableDevice.SlaveDeviceShooters => Enumerable.Empty<ISlaveDevice>();
        bool ILoadableDevice.IsSmartDevice => false;
        bool ILoadableDevice.CanStartDead => false;

        public GunOutputMode GunOutputMode
        {
            get { return GunOutputMode.ShootingGallery; }
        }

        /// <summary>
        /// Assigned from outside; Contains compares slave DeviceIds against it once SlaveSelf has
        /// made this object its own slave.
        /// </summary>
        public uint DeviceId { get; set; }

        public short NormalDamage
        {
            get { return 1; }
        }

        public SubType SubType
        {
             get { return SubType.Normal; }
        }

        public short TeamDamage
        {
            get { return 0; }
        }

        /// <summary>
        /// Read by the lambda in UpdateSlaveDevices each time the slave list is enumerated, so a
        /// later change here reaches slave entries created afterwards.
        /// </summary>
        public byte TeamNumber { get; set; }

        public short GunId { get; set; }

        public short Index { get; set; }

        public bool CanEditDeviceName
        {
            get { return true; }
        }

        public Guid Id
        {
            get { return _armoryDevice.Id; }
        }

        /// <summary>
        /// Every set publishes a change event, except while _shouldPublish is false during
        /// refreshes from the armory device.
        /// </summary>
        public string Name
        {
            get { return GetValue(c => Name); }
            set
            {
                SetValue(c => c.Name, value);

                PublishArmoryDeviceChangedEvent();
            }
        }

        public ICommand SwapCommand { get; private set; }

        /// <summary>
        /// Compares against the group this equipment was constructed with; the group reference
        /// never changes afterwards.
        /// </summary>
        public bool ArmoryDeviceGroupIdEquals(Guid id)
        {
            return _shootingGalleryDeviceGroupViewModel.Id.Equals(id);
        }

        /// <summary>
        /// Swaps in the new device and copies its name with publishing switched off, so a name that
        /// came from the device is not sent back out as a local edit. Publishing is switched back
        /// on afterwards.
        /// </summary>
        public void UpdateDevice(IArmoryDevice device)
        {
            _armoryDevice = device;

            _shouldPublish = false;

            Name = device.DeviceName;

            _shouldPublish = true;
        }

        public Guid ArmoryDeviceGroupId
        {
            get { return _shootingGalleryDeviceGroupViewModel.Id; }
        }

        public bool IsShootingGalleryEquipment { get; set; }

        /// <summary>
        /// The inverse of the constructor's cast: TeamColor derived from the brush, narrowed back
        /// to short.
        /// </summary>
        public short ShootingGalleryTeamColorId { get { return (short)TeamColor; } }

        /// <summary>
        /// Decides whether this equipment may be dropped onto swapWith. The clients list, the
        /// selected equipment list and any pair always accept it. The unassigned list accepts it
        /// only if it is not already unassigned. Another equipment accepts it unless both of them
        /// are unassigned, e.g. two unassigned devices cannot be swapped with each other.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            if (swapWith is SelectedShootingGalleryClientsViewModel)
            {
                return true;
            }

            if (swapWith is UnassignedShootingGalleryDevicesViewModel && !_shootingGallerySetupPageViewModel.UnassignedContains(this))
            {
                return true;
            }

            if (swapWith is ShootingGalleryEquipmentViewModel && (!_shootingGallerySetupPageViewModel.UnassignedContains(this) || !_shootingGallerySetupPageViewModel.UnassignedContains(swapWith as ShootingGalleryEquipmentViewModel)))
            {
                return true;
            }

            if (swapWith is SelectedShootingGalleryEquipmentViewModel || swapWith is PairedShootingGalleryEquipmentViewModel)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always false, whatever the previous target was.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return false;
        }

        /// <summary>
        /// True when any slave entry's DeviceId equals shotById; after SlaveSelf that means this
        /// equipment's own DeviceId.
        /// </summary>
        public bool Contains(uint shotById)
        {
            return SlaveDeviceDatas.Any(x => x.DeviceId == shotById);
        }

        /// <summary>
        /// The command parameter is ignored; a ServerBeep is built for this device's Zigbee address
        /// and sent.
        /// </summary>
        public void PingDevice(object obj)
        {
            new ServerBeep(ZigbeeAddress).Send();
        }

        /// <summary>
        /// Makes this object its only slave entry, so its own DeviceId becomes the one Contains and
        /// Assigned10BitId see.
        /// </summary>
        public void SlaveSelf()
        {
            _slaveDeviceDatas = new[] { this };
        }

        /// <summary>
        /// Does the same work as UpdateDevice: replaces the device and refreshes Name without
        /// publishing.
        /// </summary>
        public void Update(IArmoryDevice armoryDevice)
        {
            _armoryDevice = armoryDevice;

            _shouldPublish = false;

            Name = armoryDevice.DeviceName;

            _shouldPublish = true;
        }

        public void UpdateSlaveDevices(IEnumerable<ISlaveDeviceData> slaveDevices)
        {
            // Select is deferred, so new SlaveShootingGalleryEquipment objects are built on each
            // enumeration, using TeamNumber as it is at that moment and the fixed damage values.
            _slaveDeviceDatas = slaveDevices.Select(x => new SlaveShootingGalleryEquipment(x, TeamNumber, NormalDamage, TeamDamage));
        }

        /// <summary>
        /// This and the Can methods below all return true, so every command here is always enabled.
        /// </summary>
        bool _CanSwap(object arg)
        {
            return true;
        }

        bool CanDelete(object arg)
        {
            return true;
        }

        bool CanDoneEditName(object arg)
        {
            return true;
        }

        bool CanEditName(object arg)
        {
            return true;
        }

        bool CanPingDevice(object arg)
        {
            return true;
        }

        void Delete(object obj)
        {
            // The delete command moves the equipment back to the unassigned list after taking it
            // out of its pair.
            Delete(true);
        }

        /// <summary>
        /// Stops with nothing changed if the equipment is in no pair. With shouldMove false, which
        /// is how a synchronization delete calls it, the equipment only leaves its pair and is not
        /// added to the unassigned list. The pair it left is then removed if it is now empty.
        /// </summary>
        void Delete(bool shouldMove)
        {
            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipment = default(PairedShootingGalleryEquipmentViewModel);

            if (!_shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipment)) return;

            if (shouldMove)
            {
                _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(this);
            }

            _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipment);
        }

        void DoneEditName(object obj)
        {
            IsEditingName = false;
        }

        void EditName(object obj)
        {
            IsEditingName = true;
        }

        /// <summary>
        /// Matches armory devices by Id; used by the synchronization handler.
        /// </summary>
        bool FirstOrDefaultPredicate(IArmoryDevice armoryDevice)
        {
            return Id.Equals(armoryDevice.Id);
        }

        /// <summary>
        /// A matching device in the add-or-update list wins. The handler then swaps in that device,
        /// refreshes Name without publishing and returns, so the delete list is never checked in
        /// that case. Otherwise, if this Id is listed for deletion, the equipment leaves its pair
        /// without moving to unassigned.
        /// </summary>
        void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(FirstOrDefaultPredicate);

            if (device != null)
            {
                _shouldPublish = false;

                _armoryDevice = device;

                Name = _armoryDevice.DeviceName;

                _shouldPublish = true;

                return;
            }

            var shouldBeDeleted = obj.DevicesToDelete.Contains(Id);

            if (shouldBeDeleted)
            {
                Delete(false);
            }
        }

        void PublishArmoryDeviceChangedEvent()
        {
            // While a refresh from the armory device runs, the flag is false and nothing is
            // published.
            if (!_shouldPublish) return;

            // The event carries this view model as its source plus the current Id and Name.
            var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetName(Name)
                .Build();

            _eventHub.Publish(eventArgs);
        }

        void Swap(object obj)
        {
            // Anything other than a SwapTagParameters is ignored. Dispatch then goes by the type
            // of the dragged origin; the first match wins and an origin of any other type does
            // nothing.
            var swap =  obj as SwapTagParameters;

            if (swap == null) return;

            if (swap.OriginationObject is UnassignedShootingGalleryDevicesViewModel)
            {
                SwapWithUnassignedShootingGalleryDevicesViewModel();

                return;
            }

            if (swap.OriginationObject is ShootingGalleryEquipmentViewModel)
            {
                SwapWithShootingGalleryEquipmentViewModel(swap.OriginationObject as ShootingGalleryEquipmentViewModel);

                return;
            }

            if (swap.OriginationObject is SelectedShootingGalleryClientsViewModel)
            {
                SwapWithSelectedShootingGalleryClientsViewModel(swap.OriginationObject as SelectedShootingGalleryClientsViewModel);

                return;
            }

            if (swap.OriginationObject is PairedShootingGalleryEquipmentViewModel)
            {
                SwapWithPairedShootingGalleryEquipmentViewModel(swap.OriginationObject as PairedShootingGalleryEquipmentViewModel);

                return;
            }

            if (swap.OriginationObject is SelectedShootingGalleryEquipmentViewModel)
            {
                SwapWithSelectedShootingGalleryEquipmentViewModel(swap.OriginationObject as SelectedShootingGalleryEquipmentViewModel);

                return;
            }
        }

        void SwapWithSelectedShootingGalleryEquipmentViewModel(SelectedShootingGalleryEquipmentViewModel selectedShootingGalleryEquipmentViewModel)
        {
            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel = null;

            // The || chain short-circuits, so only the first container found to hold this
            // equipment is emptied. The out pair is filled only if the paired check is reached.
            // For example, if the equipment was unassigned, RemoveFromUnassigned returns true and
            // the pair stays null, so no pair cleanup runs.
            var addToSelectedShootingGalleryEquipment = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this)
                || _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(this)
                    || _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipmentViewModel);
                        
            // Added to the target list whether or not any removal above succeeded.
            selectedShootingGalleryEquipmentViewModel.Add(this);

            if (addToSelectedShootingGalleryEquipment && pairedShootingGalleryEquipmentViewModel != null)
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipmentViewModel);
            }
        }

        /// <summary>
        /// All three removals run, with no short-circuit, and each result records where this
        /// equipment came from. When the target pair reports a client, its current equipment is
        /// moved to that same place: into the original pair, onto the selected list or onto the
        /// unassigned list. This equipment then takes the target pair's slot.
        /// </summary>
        void SwapWithPairedShootingGalleryEquipmentViewModel(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            var removeFromUnassigned = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this);

            var removeFromSelecteShootingGalleryEquipmentViewModel = _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(this);

            PairedShootingGalleryEquipmentViewModel originalPairedShootingGalleryEquipmentViewModel;

            var removeFromPairedDevices = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out originalPairedShootingGalleryEquipmentViewModel);

            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryClient)
            {
                if (removeFromPairedDevices)
                {
                    originalPairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel;
                }

                if (removeFromSelecteShootingGalleryEquipmentViewModel)
                {
                    _shootingGallerySetupPageViewModel.AddToSelectedShootingGalleryEquipment(pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel);
                }

                if (removeFromUnassigned)
                {
                    _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel);
                }
            }

            // The original pair may now be empty after losing this equipment, so it is passed on
            // for removal in that case.
            if (originalPairedShootingGalleryEquipmentViewModel != null)
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(originalPairedShootingGalleryEquipmentViewModel);
            }

            // Done last so the target pair's previous equipment has already been read and moved in
            // the steps above.
            pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = this;
        }

        void SwapWithSelectedShootingGalleryClientsViewModel(SelectedShootingGalleryClientsViewModel selectedShootingGalleryClientsViewModel)
        {
            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel = null;

            // Same short-circuit removal as the selected-equipment swap: only the first container
            // holding this equipment is emptied.
            var addToSelectedShootingGalleryClients = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this) ||
                _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(this) ||
                    _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipmentViewModel);
            
            // The clients view model decides placement: the first pair with an open equipment
            // slot, or a new pair.
            selectedShootingGalleryClientsViewModel.AddEquipmentToFirstOpenPairOrNewPair(this);

            if (addToSelectedShootingGalleryClients && pairedShootingGalleryEquipmentViewModel != null)
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipmentViewModel);
            }
        }

        /// <summary>
        /// Exchanges the places of two equipments. Both are removed from all three containers
        /// before either is added anywhere, so an add cannot be undone by a later removal of the
        /// same object. Each one then goes to wherever the other was. For example, if this is in
        /// pair P and the other is unassigned, P receives the other and this moves to the
        /// unassigned list.
        /// </summary>
        void SwapWithShootingGalleryEquipmentViewModel(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            var removeFromUnassigned1 = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this);
            var removeFromSelectedShootingGalleryEquipmentViewModel1 = _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(this);

            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel1;
            var removeFromPairedDevices1 = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipmentViewModel1);

            var removeFromUnassigned2 = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryEquipmentViewModel);
            var removeFromSelectedShootingGalleryEquipmentViewModel2 = _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(shootingGalleryEquipmentViewModel);

            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel2;
            var removeFromPairedDevices2 = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryEquipmentViewModel, out pairedShootingGalleryEquipmentViewModel2);

            if (removeFromPairedDevices1)
            {
                pairedShootingGalleryEquipmentViewModel1.ShootingGalleryEquipmentViewModel = shootingGalleryEquipmentViewModel;
            }

            if (removeFromSelectedShootingGalleryEquipmentViewModel1)
            {
                _shootingGallerySetupPageViewModel.AddToSelectedShootingGalleryEquipment(shootingGalleryEquipmentViewModel);
            }

            if (removeFromUnassigned1)
            {
                _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(shootingGalleryEquipmentViewModel);
            }
            
            if (removeFromPairedDevices2)
            {
                pairedShootingGalleryEquipmentViewModel2.ShootingGalleryEquipmentViewModel = this;
            }

            if (removeFromSelectedShootingGalleryEquipmentViewModel2)
            {
                _shootingGallerySetupPageViewModel.AddToSelectedShootingGalleryEquipment(this);
            }

            if (removeFromUnassigned2)
            {
                _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(this);
            }            
        }

        void SwapWithUnassignedShootingGalleryDevicesViewModel()
        {
            // Added to the unassigned list first. Removal then tries the pairs and, only if that
            // finds nothing, the selected equipment list.
            _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(this);

            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel = null;

            var removeFromPairedShootingGalleryEquipmentViewModel = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipmentViewModel) ||
                _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(this);

            if (removeFromPairedShootingGalleryEquipmentViewModel)
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipmentViewModel);                       
            }
        }

        readonly ShootingGalleryDeviceGroupViewModel _shootingGalleryDeviceGroupViewModel;

        readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;

        IArmoryDevice _armoryDevice;
        
        /// <summary>
        /// Gates PublishArmoryDeviceChangedEvent; cleared only around name refreshes that come from
        /// an armory device.
        /// </summary>
        bool _shouldPublish;
        
        /// <summary>
        /// Either a single-element array holding this object, from SlaveSelf, or a deferred
        /// projection of slave device data, from UpdateSlaveDevices.
        /// </summary>
        IEnumerable<IDeviceData> _slaveDeviceDatas;
    }
}
