using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Extensions;
using TalroDor.Data.Services;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The armory page of the shell's Setup category; written only as far as the shell creates it
    /// and the slave check page reads it (the facility's stored groups with their devices).
    /// </summary>
    public class AdvancedArmoryPageViewModel : CombatPageViewModel<AdvancedArmoryPageViewModel>
    {
        public AdvancedArmoryPageViewModel()
            : base(DisplayResources.TheArmory, DisplayResources.Setup, "BasicFeature")
        {
        }

        public ObservableCollection<ArmoryDeviceGroupViewModel> Groups { get; } = new ObservableCollection<ArmoryDeviceGroupViewModel>();

        public override void PageLoaded()
        {
            base.PageLoaded();

            var armoryService = Container.GetObject<IArmoryService>();
            var devices = armoryService.GetArmoryDevices(GetFacilityId()).ToList();
            Groups.ClearAndAddRangeOnUi(armoryService.GetArmoryDeviceGroups(GetFacilityId()).Select(g =>
                new ArmoryDeviceGroupViewModel(g, devices.Where(d => d.ArmoryDeviceGroupId == g.Id).Select(d => new ArmoryDeviceViewModel(d)), null)));
        }
    }
}
