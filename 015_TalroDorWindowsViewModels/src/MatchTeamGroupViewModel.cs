/*
 * Groups match team view models and reports whether any exist. Adding or removing teams raises a
 * HasTeams change notification, and all teams' host devices are exposed as one flattened sequence.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq.Expressions;
using PelbeNo.Windows.ViewModels;
namespace TalroDor.Windows.ViewModels
{
    public class MatchTeamGroupViewModel
        : BaseViewModel<MatchTeamGroupViewModel>
    {
        public MatchTeamGroupViewModel()
        {
            Teams = new ObservableCollection<MatchTeamViewModel>();
            Teams.CollectionChanged += TeamsOnCollectionChanged;
        }

        public ObservableCollection<MatchTeamViewModel> Teams
        {
            get { return GetValue<ObservableCollection<MatchTeamViewModel>>(c => c.Teams); }
            set { SetValue(c => c.Teams, value); }
        }

        /// <summary>
        /// Evaluated lazily on each enumeration, so it reflects the current teams; two teams with 2
        /// and 3 devices yield 5.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> AllHostDevices { get { return Teams.SelectMany(x => x.MatchHostDevices); } }

        public bool HasTeams { get { return Teams.Any(); } }

        void TeamsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Fires for any collection change, so bindings re-read Teams.Any().
            OnPropertyChanged(c => c.HasTeams);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Teams.CollectionChanged -= TeamsOnCollectionChanged;
        }
    }
}
