/*
 * Backs a page that lists the armory's wired targets and lets the user sync, light, beep, delete
 * and update them. Targets is filled on the first page load and then kept current by armory
 * synchronize events from the event hub. While the page is shown, a pinger watches the same
 * collection, and its status changes refresh AmountRequiredUpdates and every relay command's
 * CanExecute. Sync, LED and update work stop the pinger around RS485 commands or updates, and sync
 * and LED work run on thread pool threads. Disposal unsubscribes from the hub and disposes the
 * pinger.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public partial class TargetUpdateDeviceViewModel : UpdateDeviceViewModel
    {
        /// <summary>
        /// Both services are resolved from the shared Container when the instance is constructed,
        /// not looked up on each use.
        /// </summary>
        private readonly IArmoryService _armoryService = Container.GetObject<IArmoryService>();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        /// <summary>
        /// Sent at the start of every sync toggle, whichever direction, with LEDs disabled and the
        /// speaker disabled for commands.
        /// </summary>
        private readonly ServerTargetAdjust _offServerTargetAdjust = new ServerTargetAdjust
        {
            LEDMode = PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Disable,
            SpeakerMode = PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.DisableForCommand
        };

        /// <summary>
        /// Sent when syncing is switched on; the Normal command below is sent when it is switched
        /// off.
        /// </summary>
        private readonly ServerChangeMode _serverChangeModeDiscover =
            new ServerChangeMode(PelbeNo.IO.Ports.RS485.Target.Enums.TargetMode.Discover);

        private readonly ServerChangeMode _serverChangeModeNormal =
            new ServerChangeMode(PelbeNo.IO.Ports.RS485.Target.Enums.TargetMode.Normal);

        private readonly TargetWiredPinger _targetWiredPinger;
        /// <summary>
        /// Static, so one lock object is shared by every instance; WPF binding takes it when
        /// touching Targets from worker threads.
        /// </summary>
        private static readonly object TargetsLock = new object();
        /// <summary>
        /// Makes LoadTargets run only on the first PageLoaded; after that the list changes only
        /// through armory synchronize events.
        /// </summary>
        private bool _isInitialComplete;

        public TargetUpdateDeviceViewModel(
            PelbeNo.IO.Ports.UsbDevice.IDeviceSoftwareInformation deviceSoftwareInformation,
            PelbeNo.IO.Ports.ISerialPortCommunicator serialPortCommunicator) :
            base(MakeBuilder(deviceSoftwareInformation).SetSerialPortCommunicator(serialPortCommunicator))
        {
            Targets = new ConcurrentObservableCollection<TargetWiredViewModel>();
            // Lets the UI read Targets while thread pool work (LED, sync) enumerates or changes
            // it.
            BindingOperations.EnableCollectionSynchronization(Targets, TargetsLock);

            _targetWiredPinger = new TargetWiredPinger(Targets);
            // Any target status change can alter the outdated-version count and the enable state
            // of every command, so both are refreshed.
            _targetWiredPinger.TargetStatusChanged += (o, eventArgs) =>
            {
                OnPropertyChanged<TargetUpdateDeviceViewModel, int>(x => x.AmountRequiredUpdates);
                RelayCommand.FireCanExecuteChanged();
            };

            SyncTargetsCommand = new RelayCommand(SyncTargets, CanSyncTargets);
            LightLedsCommand = new RelayCommand(LightLeds, CanLightLeds);
            UpdateAllCommand = new RelayCommand(UpdateAll, CanUpdateAll);
            // DeleteCommand and PingCommand must be assigned before any target view model is
            // created, because CreateNewTargetWiredViewModel hands them to each target.
            DeleteCommand = new RelayCommand<TargetWiredViewModel>(Delete, CanDelete);
            SelectWiredTargetCommand = new RelayCommand<TargetWiredViewModel>(SelectWiredTarget);
            SelectAllCommand = new RelayCommand(SelectAll);
            PingCommand = new RelayCommand<TargetWiredViewModel>(PingTarget, CanPingTarget);


            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
        }

        /// <summary>
        /// The lock and the Disposed check make repeated calls no-ops; managed cleanup runs only
        /// when disposing is true, but base.Dispose always runs on the first call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

                    _targetWiredPinger.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // The pinger restarts on every load, even after the initial fill is done.
            _targetWiredPinger.StartPinger();

            if (_isInitialComplete) return;
            LoadTargets();
            _isInitialComplete = true;
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            _targetWiredPinger.StopPinger();
        }

        /// <summary>
        /// Fills Targets with the facility's wired targets from the armory.
        /// </summary>
        private void LoadTargets()
        {
            AddOrUpdateWiredTargets(_armoryService.GetArmoryDevices(GetFacilityId()));
        }

        /// <summary>
        /// The input is materialized once so Any and foreach do not enumerate it twice. If no wired
        /// targets remain, Targets is left untouched. Otherwise existing entries are updated in
        /// place, new ones are created, and the whole collection is replaced sorted by DeviceName.
        /// For example, Targets [B(id1)] with input id1, id2 (named A) updates B, creates A and
        /// yields [A, B].
        /// </summary>
        private void AddOrUpdateWiredTargets(System.Collections.Generic.IEnumerable<TalroDor.Data.ArmoryDevice> armoryDevices)
        {
            armoryDevices = armoryDevices
                .Where(x => x.DeviceType == PelbeNo.Common.Enums.DeviceType.WiredTarget)
                .ToArray();
            if (!armoryDevices.Any()) return;

            // ToDictionary throws if two existing targets share an Id. If the input repeats an Id,
            // the later device updates the entry created for the first.
            var targetWiredViewModels = Targets.ToDictionary(x => x.Id);
            foreach (var armoryDevice in armoryDevices)
                if (targetWiredViewModels.TryGetValue(armoryDevice.Id, out var targetWiredViewModel))
                {
                    targetWiredViewModel.Update(armoryDevice);
                }
                else
                {
                    targetWiredViewModel = CreateNewTargetWiredViewModel(armoryDevice);
                    targetWiredViewModels[armoryDevice.Id] = targetWiredViewModel;

                    // A target added mid-sync joins sync mode to match the targets already
                    // switched in SyncTargets.
                    if (IsSyncing)
                        targetWiredViewModel.EnterSyncedMode();
                }

            Targets.ClearAndAddRangeOnUi(targetWiredViewModels.Values.OrderBy(x => x.DeviceName));
        }

        #region Delete Devices

        private static void PingTarget(TargetWiredViewModel obj)
        {
            obj.Beep();
        }

        /// <summary>
        /// A null predicate means "any target at all".
        /// </summary>
        private bool AnyTargets(Func<TargetWiredViewModel, bool> predicate = null)
        {
            return predicate == null
                ? Targets.Any()
                : Targets.Any(predicate);
        }

        /// <summary>
        /// Deletion needs a target still in the list and no sync or update in progress.
        /// </summary>
        private bool CanDelete(TargetWiredViewModel obj)
        {
            return obj != null
                   && AnyTargets()
                   && Targets.Contains(obj)
                   && !IsSyncing
                   && !IsUpdating;
        }

        private bool CanLightLeds(object arg)
        {
            return AnyTargets()
                   && !IsSyncing
                   && !IsUpdating;
        }

        /// <summary>
        /// Beeping is allowed during a sync; only an update blocks it.
        /// </summary>
        private bool CanPingTarget(TargetWiredViewModel obj)
        {
            return !IsUpdating;
        }

        private bool CanSyncTargets(object arg)
        {
            return !IsUpdating;
        }

        /// <summary>
        /// Needs at least one selected target; the selection is snapshotted when the update starts.
        /// </summary>
        private bool CanUpdateAll(object arg)
        {
            return AnyTargets(x => x.IsSelected)
                   && !IsUpdating
                   && !IsSyncing;
        }

        private TargetWiredViewModel CreateNewTargetWiredViewModel(TalroDor.Data.ArmoryDevice armoryDevice)
        {
            return new TargetWiredViewModel(armoryDevice, DeleteCommand, PingCommand);
        }

        /// <summary>
        /// The target is removed locally before the delete request is published, so the request is
        /// only sent for a target that was in the list.
        /// </summary>
        private void Delete(TargetWiredViewModel obj)
        {
            if (!RemoveTarget(obj)) throw new ArgumentException($"TargetWiredViewModel: {obj.Id} NOT FOUND IN Targets");
            _eventHub.Publish(new ArmoryDeleteRequestEventArgs(this, obj.Id));
        }

        private void ForEachTargetInTargets(Action<TargetWiredViewModel> action)
        {
            Targets.ForEach(action);
        }

        private void LightLeds(object obj)
        {
            // The pinger is stopped for the whole pass and restarted after it. IsLit is read by
            // each target's call, so every target receives the value current at that moment.
            System.Threading.ThreadPool.QueueUserWorkItem(x =>
            {
                _targetWiredPinger.StopPinger();
                ForEachTargetInTargets(n => n.AdjustLights(IsLit));
                _targetWiredPinger.StartPinger();
            });
        }

        /// <summary>
        /// A full refresh rebuilds from the armory; otherwise only the listed devices are added or
        /// updated, then the listed ids are removed.
        /// </summary>
        private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
        {
            // If dictated that a Full Refresh is needed, wipe everything and call LoadTargets()
            if (obj.FullRefreshNeeded)
            {
                // Clearing first means an armory with no wired targets leaves the list empty,
                // because AddOrUpdateWiredTargets returns early on empty input.
                Targets.Clear();
                LoadTargets();
            }
            // Else, add or update the targets specified and delete the targets specified
            else
            {
                AddOrUpdateWiredTargets(obj.DevicesToAddOrUpdate);
                // Ids that match no target are ignored; the boolean result is discarded.
                obj.DevicesToDelete.ForEach(x => RemoveTargetWiredViewModelBy(x));
            }
        }

        private bool RemoveTarget(TargetWiredViewModel targetWiredViewModel)
        {
            return targetWiredViewModel != null && Targets.Remove(targetWiredViewModel);
        }

        private bool RemoveTargetWiredViewModelBy(System.Guid id)
        {
            // Matches either Id or BarracksId and removes only the first match.
            return RemoveTarget(Targets.FirstOrDefault(x => x.Id == id || x.BarracksId == id));
        }

        /// <summary>
        /// Copies the current IsAllChecked value to every target.
        /// </summary>
        private void SelectAll(object obj)
        {
            ForEachTargetInTargets(x => x.IsSelected = IsAllChecked);
        }

        private void SelectWiredTarget(TargetWiredViewModel obj)
        {
            // The header box becomes true only when the clicked target is selected and so are all
            // the others. Unticking any one target makes it false.
            IsAllChecked = obj.IsSelected && Targets.All(x => x.IsSelected);
        }

        /// <summary>
        /// Acts on the IsSyncing value already set when the command runs. Turning sync on stops the
        /// pinger, clears IsLit, switches to Discover and puts each target in sync mode. Turning it
        /// off switches to Normal and restarts the pinger. Targets are not told to leave sync mode
        /// here.
        /// </summary>
        private void SyncTargets(object obj)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(x =>
            {
                SendTargetCommand(_offServerTargetAdjust);

                if (IsSyncing)
                {
                    _targetWiredPinger.StopPinger();
                    IsLit = false;
                    SendTargetCommand(_serverChangeModeDiscover);
                    ForEachTargetInTargets(n => n.EnterSyncedMode());
                }
                else
                {
                    SendTargetCommand(_serverChangeModeNormal);
                    _targetWiredPinger.StartPinger();
                }
            });
        }

        /// <summary>
        /// Unlike sync and LED work, this runs on the calling thread. Handlers are attached before
        /// Update starts.
        /// </summary>
        private void UpdateAll(object obj)
        {
            _targetWiredPinger.StopPinger();
            IsUpdating = true;
            var targetUpdater = new WiredTargetUpdater(
                Targets.Where(t => t.IsSelected).ToArray()
            );

            targetUpdater.Completed += (x, y) =>
            {
                // Completed only resets the progress bar. IsUpdating and the pinger are restored
                // in Finished.
                UpdateProgressPercent = 0;
            };
            targetUpdater.Finished += (x, y) =>
            {
                IsUpdating = false;
                _targetWiredPinger.StartPinger();
            };
            targetUpdater.Progressing += (x, y) => { UpdateProgressPercent = y.UpdateProgressPercent; };
            targetUpdater.Update();
        }

        #endregion

        #region Send Commands

        private static void SendTargetCommand(PelbeNo.IO.Ports.RS485.Target.TargetCommand targetCommand,
            int amount = 2)
        {
            // Each command is sent the given number of times, two by default.
            targetCommand.SendRepeated(amount);
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Recomputed when read; the pinger's status handler raises its change notification.
        /// </summary>
        public int AmountRequiredUpdates => Targets.Count(x => x.IsOldVersion);

        public ICommand DeleteCommand
        {
            // Each bindable property is stored by the base class under the member named in the
            // expression, and SetValue raises the change notification.
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.DeleteCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.DeleteCommand, value); }
        }

        public bool IsAllChecked
        {
            get { return GetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsAllChecked); }
            set { SetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsAllChecked, value); }
        }

        public bool IsLit
        {
            get { return GetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsLit); }
            set { SetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsLit, value); }
        }

        public bool IsSyncing
        {
            get { return GetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsSyncing); }
            set { SetValue<TargetUpdateDeviceViewModel, bool>(c => c.IsSyncing, value); }
        }

        public ICommand LightLedsCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.LightLedsCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.LightLedsCommand, value); }
        }

        public ICommand PingCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.PingCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.PingCommand, value); }
        }

        public ICommand SelectAllCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SelectAllCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SelectAllCommand, value); }
        }

        public ICommand SelectWiredTargetCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SelectWiredTargetCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SelectWiredTargetCommand, value); }
        }

        public ICommand SyncTargetsCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SyncTargetsCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.SyncTargetsCommand, value); }
        }

        public ConcurrentObservableCollection<TargetWiredViewModel> Targets
        {
            // The constructor assigns Targets once, and the pinger and binding synchronization are
            // tied to that instance.
            get { return GetValue<TargetUpdateDeviceViewModel, ConcurrentObservableCollection<TargetWiredViewModel>>(c => c.Targets); }
            set { SetValue<TargetUpdateDeviceViewModel, ConcurrentObservableCollection<TargetWiredViewModel>>(c => c.Targets, value); }
        }

        public ICommand UpdateAllCommand
        {
            get { return GetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.UpdateAllCommand); }
            set { SetValue<TargetUpdateDeviceViewModel, ICommand>(c => c.UpdateAllCommand, value); }
        }

        #endregion
    }
}
