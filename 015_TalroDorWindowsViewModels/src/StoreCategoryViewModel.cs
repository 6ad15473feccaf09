using System.Collections.ObjectModel;
using PelbeNo.Windows.ViewModels;
namespace TalroDor.Windows.ViewModels
{
    /// <summary>Defines the store category view model.</summary>
    public class StoreCategoryViewModel : BaseViewModel<StoreCategoryViewModel>
    {
        /// <summary>Initializes a new instance of the <see cref="StoreCategoryViewModel" /> class.</summary>
        /// <param name="name">The name.</param>
        public StoreCategoryViewModel(string name)
        {
            // Items starts empty so bindings and callers can add to it without a null check.
            Name = name;
            Items = new ObservableCollection<StoreItemViewModel>();
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get { return GetValue(c => Name); } set { SetValue(c => Name, value); } }

        /// <summary>Gets or sets the items.</summary>
        public ObservableCollection<StoreItemViewModel> Items { get { return GetValue(c => Items); } set { SetValue(c => Items, value); } }
    }
}
