/*
 * Wraps the groups and devices returned by an armory query and builds view models from them. Group
 * view models are made lazily and cached by id, so devices in the same group share one
 * ArmoryDeviceGroupViewModel within this response. Device view models, by contrast, are rebuilt on
 * each read of ArmoryDeviceViewModels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class FilteredArmoryDevicesResponse
    {
        private readonly IDictionary<Guid, ArmoryDeviceGroupViewModel> _armoryDeviceGroupViewModels = new Dictionary<Guid, ArmoryDeviceGroupViewModel>();
        private readonly IEnumerable<IArmoryDeviceGroup> _armoryDeviceGroups;

        public FilteredArmoryDevicesResponse(IEnumerable<IArmoryDeviceGroup> armoryDeviceGroups, IEnumerable<IArmoryDevice> armoryDevices)
        {
            ArmoryDevices = armoryDevices;
            _armoryDeviceGroups = armoryDeviceGroups;
        }

        public IEnumerable<IArmoryDevice> ArmoryDevices { get; private set; }

        public IEnumerable<IArmoryDevice> ArmoryDevicesWithZigbeeAddresses
        {
            // Devices whose ZigbeeAddress is null or empty are filtered out. The filter is lazy
            // and runs again each time the result is enumerated.
            get { return ArmoryDevices.Where(x => !string.IsNullOrEmpty(x.ZigbeeAddress)); }
        }

        public IEnumerable<IReservationDevice> ArmoryDeviceViewModels
        {
            get
            {
                // Each device is paired with its cached group view model, which is null if no
                // group matches its id. ToArray materialises the view models once per property
                // read, but a second read creates new ones.
                return ArmoryDevices
                    .Select(armoryDevice => new
                    {
                        armoryDevice,
                        armoryDeviceGroupViewModel = FindArmoryDeviceGroupViewModelById(armoryDevice.ArmoryDeviceGroupId)
                    })
                    .Select(x => new ArmoryDeviceViewModel(x.armoryDevice) {Group = x.armoryDeviceGroupViewModel}).ToArray();
            }
        }

        #region Public Methods

        /// <summary>
        /// First tries the cache, then does a linear search of the groups. A missing id returns
        /// null and is not cached, so later misses search again. A found group is wrapped once and
        /// added, so later lookups return the same object.
        /// </summary>
        public ArmoryDeviceGroupViewModel FindArmoryDeviceGroupViewModelById(Guid id)
        {
            ArmoryDeviceGroupViewModel groupViewModel;
            if (_armoryDeviceGroupViewModels.TryGetValue(id, out groupViewModel))
                return groupViewModel;
            var armoryDeviceGroup = _armoryDeviceGroups.FirstOrDefault(x => x.Id.Equals(id));
            if (armoryDeviceGroup == null)
                return null;
            groupViewModel = new ArmoryDeviceGroupViewModel(armoryDeviceGroup, null);
            _armoryDeviceGroupViewModels.Add(id, groupViewModel);
            return groupViewModel;
        }

        public IEnumerable<TargetViewModel> TargetViewModelArmoryDevices(ICommand deleteCommand)
        {
            // Builds one TargetViewModel per device through the factory, all sharing the same
            // delete command. ToArray runs the factory once per call.
            return ArmoryDevices.Select(x => TargetViewModel.Factory(x, deleteCommand)).ToArray();
        }

        #endregion
    }
}
