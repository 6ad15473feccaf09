using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Languages;
using TalroDor.Data.Services;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The armory page of the shell's Setup category; written only as far as the shell and the slave check use it.
    /// </summary>
    public class AdvancedArmoryPageViewModel : CombatPageViewModel<AdvancedArmoryPageViewModel>
    {
        public AdvancedArmoryPageViewModel()
            : base(DisplayResources.TheArmory, DisplayResources.Setup, "BasicFeature")
        {
        }

        /// <summary>
        /// The facility's stored groups, each with its stored devices.
        /// </summary>
        public IEnumerable<ArmoryDeviceGroupViewModel> Groups
        {
            get
            {
                var armoryService = Container.GetObject<IArmoryService>();
                var devices = armoryService.GetArmoryDevices(GetFacilityId()).ToList();
                return armoryService.GetArmoryDeviceGroups(GetFacilityId())
                    .Select(group => new ArmoryDeviceGroupViewModel(group, devices.Where(device => device.ArmoryDeviceGroupId == group.Id).Select(device => new ArmoryDeviceViewModel(device)), null))
                    .ToList();
            }
        }
    }
}
