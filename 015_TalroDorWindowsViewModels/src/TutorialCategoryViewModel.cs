/*
 * Holds one named group of tutorial videos, such as the groups TutorialsPageViewModel builds. Both
 * values are stored through the base view model's GetValue and SetValue.
 */
using System.Collections.ObjectModel;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class TutorialCategoryViewModel : BaseViewModel<TutorialCategoryViewModel>
    {
        #region Constructors

        public TutorialCategoryViewModel(string name)
        {
            Name = name;
            // Videos starts as an empty collection rather than null, so callers can Add to it
            // straight after construction.
            Videos = new ObservableCollection<TutorialVideoViewModel>();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public ObservableCollection<TutorialVideoViewModel> Videos
        {
            get { return GetValue(c => c.Videos); }
            set { SetValue(c => c.Videos, value); }
        }
        
        #endregion
    }
}
