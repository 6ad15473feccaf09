/*
 * Groups navigation pages under a category name and gives a navigation list what it needs: whether
 * the category should show and where it sorts. Visibility is computed from the pages each time it
 * is read. For that reason the category listens to pages added to its collection and raises its
 * own IsVisible change whenever a page's IsVisible changes. The sort order comes from comparing
 * the name to localized resource strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class NavigationCategoryViewModel : BaseViewModel<NavigationCategoryViewModel>
    {
        public NavigationCategoryViewModel(String category)
            : this(category, new TalroDorPageViewModel[] { })
        { }

        public NavigationCategoryViewModel(String category, IEnumerable<TalroDorPageViewModel> pages)
        {
            Name = category;
            Pages = new ObservableCollection<TalroDorPageViewModel>(pages);
            Pages.CollectionChanged += Pages_CollectionChanged;
        }

        private void Pages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Items that do not implement INotifyPropertyChanged are skipped; removed items are
            // unhooked so the category stops relaying their changes.
            if (e.NewItems != null)
                e.NewItems.OfType<System.ComponentModel.INotifyPropertyChanged>().ForEach(x => x.PropertyChanged += Item_PropertyChanged);

            if (e.OldItems != null)
                e.OldItems.OfType<System.ComponentModel.INotifyPropertyChanged>().ForEach(x => x.PropertyChanged -= Item_PropertyChanged);
        }

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // IsVisible has no stored value here, so its change has to be raised by hand when any
            // page's visibility flips.
            if (e.PropertyName == GetPropertyName<TalroDorPageViewModel>(x => x.IsVisible))
                OnPropertyChanged(x => x.IsVisible);
        }

        #region View Properties

        /// <summary>
        /// Name of the category
        /// </summary>
        public String Name
        {
            get { return GetValue(c => c.Name); }
            private set { SetValue(c => c.Name, value); }
        }

        /// <summary>
        /// Pages contained in this category
        /// </summary>
        public ObservableCollection<TalroDorPageViewModel> Pages
        {
            get { return GetValue(c => c.Pages); }
            private set { SetValue(c => c.Pages, value); }
        }

        public Int32 Index
        {
            get { return GetSortIndex(); }
        }

        public Boolean IsVisible
        {
            // A category with no pages is not visible.
            get { return Pages.Any(x => x.IsVisible); }
        }

        #endregion

        #region Private Methods

        private Int32 GetSortIndex()
        {
            // Names are compared with the current resource text, so a name that matches none of
            // them falls through to 99 and sorts last; for example, a category named with
            // DisplayResources.Setup gets 8, which places it after Devices at 7.
            if (Name == DisplayResources.RankedGames)
                return 0;
            if (Name == DisplayResources.UnrankedGames)
                return 1;
            if (Name == DisplayResources.CompletedMatches)
                return 2;
            if (Name == DisplayResources.Devices)
                return 7;
            if (Name == DisplayResources.Setup)
                return 8;
            if (Name == DisplayResources.Store)
                return 9;
            if (Name == DisplayResources.Help)
                return 10;

            return 99;
        }

        #endregion
    }
}
