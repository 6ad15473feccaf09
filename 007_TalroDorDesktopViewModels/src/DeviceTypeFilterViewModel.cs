/*
 * Wraps one DeviceType as a selectable filter entry. It hands the selection callback to the base
 * filter and exposes a display name built from that type.
 */
using System;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class DeviceTypeFilterViewModel : BaseFilterViewModel<DeviceTypeFilterViewModel>
    {
        public DeviceTypeFilterViewModel(DeviceType deviceType, Action<bool> selectedChangedCallback) : base(selectedChangedCallback)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            // Names DeviceTypeName along with the change, because that name is computed from
            // DeviceType.
            set { SetValue(c => c.DeviceType, value, c => c.DeviceTypeName); }
        }

        public string DeviceTypeName => DeviceType.ToName();
    }
}
