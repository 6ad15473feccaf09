/*
 * Holds an observable list of match teams and offers views over it: whether any team exists, every
 * host device across all teams flattened into one sequence, and the number of those devices. The
 * constructor hooks the list's change event so that adding, removing or clearing teams
 * re-announces HasTeams to bindings, and Dispose unhooks that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchTeamGroupViewModel : BaseViewModel<MatchTeamGroupViewModel>
    {

    #region Constructors

        public MatchTeamGroupViewModel()
        {
            Teams = new ObservableCollection<MatchTeamViewModel>();
            Teams.CollectionChanged += TeamsOnCollectionChanged;
        }

    #endregion

    #region Method Implementations

        public ObservableCollection<MatchTeamViewModel> Teams
        {
            get { return GetValue(c => c.Teams); }
            set { SetValue(c => c.Teams, value); }
        }

        /// <summary>
        /// Recomputed on every read, and Count enumerates it again, so two teams holding 2 and 3
        /// devices give a Count of 5.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> AllHostDevices { get { return Teams.SelectMany(x => x.TeamHostDevices); } }

        public bool HasTeams { get { return Teams.Any(); } }

        public int Count { get {return AllHostDevices.Count(); } }

        private void TeamsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            OnPropertyChanged(c => c.HasTeams);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Teams.CollectionChanged -= TeamsOnCollectionChanged;
        }

        public void Clear()
        {
            Teams.Clear();
        }

        public void Add(MatchTeamViewModel matchTeamViewModel)
        {
            Teams.Add(matchTeamViewModel);
        }

    #endregion

    }

}
