/*
 * Wraps one reservation device as a bindable item. The device constructor copies the addresses,
 * names, type, color and selection from an IReservationDevice, and each property stores its value
 * through the base class GetValue/SetValue pair so bindings can track it. IsDisabled drives a
 * computed enable/disable caption.
 */
using System.Windows.Media;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Web.Common;
using PelbeNo.Windows.ViewModels;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
    public class ReservationDeviceViewModel : BaseViewModel<ReservationDeviceViewModel>
    {

        protected IWebApiService WebApiService { get; private set; }
        public ReservationDeviceViewModel()
        {
            // The web API service is taken from the shared container here, so both constructors
            // get it, because the device constructor chains to this one first.
            this.WebApiService = Container.GetObject<IWebApiService>();
        }

        /// <summary>
        /// Takes a snapshot, so later changes on the source device are not seen here.
        /// AssignedPlayerName is not taken from the device and stays unset until a caller assigns
        /// it.
        /// </summary>
        public ReservationDeviceViewModel(IReservationDevice device, bool isDisabled) : this()
        {
            RfidAddress = device.RfidAddress;
            ZigbeeAddress = device.ZigbeeAddress;
            DeviceName = device.DeviceName;
            GroupName = device.GroupName;
            DeviceType = device.DeviceType;
            Color = device.Color;
            IsSelected = device.IsSelected;
            IsDisabled = isDisabled;
        }
        
        public string RfidAddress
        {
            get => GetValue(c => c.RfidAddress);
            set => SetValue(c => c.RfidAddress, value);
        }

        public string ZigbeeAddress
        {
            get => GetValue(c => c.ZigbeeAddress);
            set => SetValue(c => c.ZigbeeAddress, value);
        }

        public string DeviceName
        {
            get => GetValue(c => c.DeviceName);
            set => SetValue(c => c.DeviceName ,value);
        }

        public string GroupName
        {
            get => GetValue(c => c.GroupName);
            set => SetValue(c => c.GroupName, value);
        }

        public DeviceType DeviceType
        {
            get => GetValue(c => c.DeviceType);
            set => SetValue(c => c.DeviceType, value);
        }
        public TeamColor Color
        {
            get => GetValue(c => c.Color);
            set => SetValue(c => c.Color, value);
        }
        public bool IsSelected
        {
            get => GetValue(c => c.IsSelected);
            set => SetValue(c => c.IsSelected, value);
        }

        public bool IsDisabled
        {
            get => GetValue(c => c.IsDisabled);
            // DisableToggleDisplay is named as a dependent of IsDisabled because it has no setter
            // of its own and is computed from this value.
            set => SetValue(c => c.IsDisabled, value, c => c.DisableToggleDisplay);
        }

        /// <summary>
        /// Shows the action the toggle would take: a disabled device offers Enable, and an enabled
        /// one offers Disable.
        /// </summary>
        public string DisableToggleDisplay => IsDisabled ? DisplayResources.Enable : DisplayResources.Disable;

        public string AssignedPlayerName
        {
            get => GetValue(c => c.AssignedPlayerName);
            set => SetValue(c => c.AssignedPlayerName, value);
        }

    }
}
