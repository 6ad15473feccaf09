/*
 * Presents one armory device group: its name, its devices wrapped as item view models and sorted
 * for display, and a live count of the ready ones.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestArmoryGroupViewModel : BaseViewModel<BattleQuestArmoryGroupViewModel>
    {
        public BattleQuestArmoryGroupViewModel(Data.ArmoryDeviceGroup group)
        {
            Name = group.Name;
            // Sorted by short name, then full name, then device type, so items that share a short
            // name still get a fixed order.
            Items = new ObservableCollection<BattleQuestArmoryItemViewModel>(
                group.ArmoryDevices.Select(x => new BattleQuestArmoryItemViewModel(x)).OrderBy(x => x.ShortName)
                    .ThenBy(x => x.Name).ThenBy(x => x.DeviceType).ToList());
            // Subscribes to each item built here so that a status change re-raises ReadyCount,
            // which is computed on read and has no stored value.
            Items.ForEach(x => x.PropertyChanged += ItemPropertyChanged);
        }
        
        public string Name
        {
            get { return GetValue<string>(c => Name); }
            set { SetValue(c => Name, value); }
        }

        public ObservableCollection<BattleQuestArmoryItemViewModel> Items
        {
            get { return GetValue<ObservableCollection<BattleQuestArmoryItemViewModel>>(c => Items); }
            set { SetValue(c => Items, value); }
        }

        public int ReadyCount
        {
            get { return Items.Count(x => x.Status == Common.Enums.BattleQuestArmoryItemStatus.Ready); }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Status affects ReadyCount, so changes to other properties are ignored.
            if (e.PropertyName == "Status")
            {
                OnPropertyChanged(x=> x.ReadyCount);
            }
        }
    }
}
