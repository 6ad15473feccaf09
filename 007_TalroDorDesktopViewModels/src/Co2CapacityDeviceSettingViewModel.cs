/*
 * Tracks the CO2 magazine capacity of the device on one serial port. It keeps the state in sync
 * from two sources: magazine inserted/removed events from the event hub, and explicit Request
 * calls. Request turns on magazine debug once, then queries the capacity. SetCapacity checks a
 * capacity against the allowed list before it becomes the selection, and WriteThread sends the
 * selection back to the device. Each path sets SettingStatus to Saved, Processing or Error.
 * Dispose removes the two hub subscriptions that the constructor adds.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Mobile.Common;
using TalroDor.Web.Data;
using System;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class Co2CapacityDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        #region Fields 
        private readonly IEventHub _eventHub;
        private bool _disposed;

        #endregion Fields

        #region Constructors

        public Co2CapacityDeviceSettingViewModel(ISerialPortService serialPortService, IEventHub eventHub) : base(serialPortService)
        {
            _eventHub = eventHub;
            // Both handlers ignore events whose ComPort does not match this view model's serial
            // port, so several instances can share one hub.
            eventHub.Subscribe<ClientMagazineInserted>(OnClientMagazineInserted);
            eventHub.Subscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);

            MagazineStatus = DisplayResources.NoMagazineInserted;
            SetSettingStatus(SettingStatus.Saved);
        }

        #endregion Constructors 

        /// <summary>
        /// The list is the union of 1 through 17 and the IR M4 sizes, sorted. Because 15 is already
        /// in the range, the result has 26 values: 1..17, 30, 40, 45, 90, 120, 150, 200, 225, 250.
        /// </summary>
        public int[] AllAvailableMagazineCapacities => IrM4AvailableMagazineCapacities.Union(Enumerable.Range(1, 17)).OrderBy(x => x).ToArray();
        public int[] IrM4AvailableMagazineCapacities => new[] { 15, 30, 40, 45, 90, 120, 150, 200, 225, 250 };

        /// <summary>
        /// IR pistols accept every capacity in the combined list, not only the M4 sizes.
        /// </summary>
        public int[] IrPistolAvailableMagazineCapacities => AllAvailableMagazineCapacities;

        #region Properties

        public bool CanAdjustMagazineCapacity
        {
            get { return GetValue<bool>(c => CanAdjustMagazineCapacity); }
            set { SetValue(c => CanAdjustMagazineCapacity, value); }
        }

        public bool HasMagazine
        {
            get { return GetValue<bool>(c => HasMagazine); }
            set { SetValue(c => HasMagazine, value); }
        }

        public string MagazineStatus
        {
            get { return GetValue<Co2CapacityDeviceSettingViewModel, string>(x => x.MagazineStatus); }
            set { SetValue<Co2CapacityDeviceSettingViewModel, string>(x => x.MagazineStatus, value); }
        }

        public int? SelectedMagazineCapacity
        {
            get { return GetValue<Co2CapacityDeviceSettingViewModel, int?>(x => x.SelectedMagazineCapacity); }
            set
            {
                // Setting the same value again returns early, so it does not reach the write
                // trigger below.
                if (GetValue<Co2CapacityDeviceSettingViewModel, int?>(x => x.SelectedMagazineCapacity) == value)
                    return;

                SetValue(c => SelectedMagazineCapacity, value);

                WriteIfToggledStatusToProcessing();
            }
        }

        public bool IsMagazineDebugEnabled
        {
            get { return GetValue<bool>(c => IsMagazineDebugEnabled); }
            set { SetValue(c => IsMagazineDebugEnabled, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Throws CombatDesktopException if magazine debug cannot be enabled or the capacity query
        /// returns null. The magazine fields are only updated after both calls succeed.
        /// </summary>
        public override void Request()
        {
            SetMagazineDebug();

            var rsp = SerialPortService.SendServerRequestCo2Capacity();

            if (rsp == null)
                throw new CombatDesktopException($"UNABLE TO GET {nameof(ClientRequestCO2CapacityResponse)}");

            HasMagazine = rsp.HasMagazine;

            if (HasMagazine)
            {
                // An empty status clears any earlier "no magazine" message while a magazine is
                // present.
                MagazineStatus = string.Empty;
                SetCapacity(rsp.CO2Capacity);
            }
            else
            {
                MagazineStatus = DisplayResources.NoMagazineInserted;
            }
        }

        private void SetMagazineDebug()
        {
            // Magazine debug is only sent once per instance. After a failed send the flag stays
            // false, so the next Request tries again and then throws.
            if (IsMagazineDebugEnabled)
                return;

            IsMagazineDebugEnabled = SerialPortService.SendServerSetMagazineDebug(true);

            if (!IsMagazineDebugEnabled)
                throw new CombatDesktopException($"UNABLE TO ENABLE MagDebug");
        }

        /// <summary>
        /// SettingStatus is Processing while SelectedMagazineCapacity is assigned and returns to
        /// Saved afterwards. A capacity outside AllAvailableMagazineCapacities is replaced by null;
        /// for example, 35 becomes null while 45 is kept.
        /// </summary>
        public void SetCapacity(int? capacity)
        {
            SettingStatus = SettingStatus.Processing;

            if (capacity.HasValue && !AllAvailableMagazineCapacities.Contains(capacity.Value))
            {
                capacity = null;
            }

            SelectedMagazineCapacity = capacity;
            SettingStatus = SettingStatus.Saved;
        }

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // Hub subscriptions are only removed on explicit disposal. The _disposed flag makes
            // repeated calls, and the base call, happen once.
            if (disposing)
            {
                _eventHub.Unsubscribe<ClientMagazineInserted>(OnClientMagazineInserted);
                _eventHub.Unsubscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);
            }

            _disposed = true;
            base.Dispose(disposing);
        }
        private void OnClientMagazineInserted(ClientMagazineInserted obj)
        {
            if (!SerialPortService.IsPortMatch(obj.ComPort))
                return;

            // The capacity is applied before CanAdjustMagazineCapacity is set. MagazineStatus then
            // shows the not-supported text when the magazine cannot be adjusted.
            SetCapacity(obj.CO2Capacity);
            CanAdjustMagazineCapacity = obj.CanAdjustMagazineCapacity;
            MagazineStatus = CanAdjustMagazineCapacity ? string.Empty : DisplayResources.MagazineNotSupported;
            HasMagazine = true;
        }

        private void OnClientMagazineRemoved(ClientMagazineRemoved obj)
        {
            if (!SerialPortService.IsPortMatch(obj.ComPort))
                return;

            // If the magazine is pulled while a setting is still Processing, that setting is
            // marked Error.
            if (SettingStatus == SettingStatus.Processing)
            {
                SettingStatus = SettingStatus.Error;
            }

            HasMagazine = false;
            CanAdjustMagazineCapacity = false;
            MagazineStatus = DisplayResources.NoMagazineInserted;
        }

        protected override void WriteThread(object state)
        {
            // Without a selected capacity nothing is sent, and the status becomes Error.
            if (SelectedMagazineCapacity.HasValue)
            {
                var success = SerialPortService.SendServerWriteCo2Capacity(SelectedMagazineCapacity.Value);
                SettingStatus = success ? SettingStatus.Saved : SettingStatus.Error;
            }
            else
            {
                SettingStatus = SettingStatus.Error;
            }
        }

        #endregion Methods
    }
}
