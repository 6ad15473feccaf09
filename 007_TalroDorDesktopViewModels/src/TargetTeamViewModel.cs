/*
 * Holds a named team of targets for swap operations. It keeps NameDisplay and HasMinimumDevices in
 * step with the Targets collection through its CollectionChanged handler. The swap methods move
 * targets into this team from another team, from a single target or from a group's host devices,
 * and set each target's Team as they go.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetTeamViewModel : BaseViewModel<TargetTeamViewModel>, ISwapTagObject
    {
        #region Constants

        /// <summary>
        /// Fewest targets a team needs before HasMinimumDevices is true.
        /// </summary>
        public const int MinimumTargets = 2;

        #endregion

        #region Constructor

        public TargetTeamViewModel(string name)
        {
            Name = name;
            Targets = new ObservableCollection<TargetViewModel>();
            // The handler is attached only to the collection created here.
            Targets.CollectionChanged += TargetsOnCollectionChanged;
        }

        #endregion

        #region Properties

        public string Name
        {
            get => GetValue(c => c.Name);
            // Also raises notification for NameDisplay, which includes the name.
            set => SetValue(c => c.Name, value, c => c.NameDisplay);
        }

        /// <summary>
        /// For example, a team named Red with three targets is shown as "Red (3)". An empty team
        /// shows only its name.
        /// </summary>
        public string NameDisplay => Targets.Any() ? "{0} ({1})".FormatWith(Name, Targets.Count) : Name;

        public ObservableCollection<TargetViewModel> Targets
        {
            get => GetValue(c => c.Targets);
            set => SetValue(c => c.Targets, value);
        }

        public bool HasMinimumDevices => Targets.Count >= MinimumTargets;

        #endregion

        #region Methods

        /// <summary>
        /// Any add, removal or reset changes the count, so both properties that depend on the count
        /// are notified.
        /// </summary>
        private void TargetsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            OnPropertyChanged(c => c.NameDisplay);
            OnPropertyChanged(c => c.HasMinimumDevices);
        }

        /// <summary>
        /// Accepts a group, a single target or another team as a swap partner.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            if (swapWith is TargetGroupViewModel)
                return true;

            if (swapWith is TargetViewModel)
                return true;

            if (swapWith is TargetTeamViewModel)
                return true;

            return false;
        }

        /// <summary>
        /// Swapping continues after a target or a group, but stops after a team or any other
        /// object.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            if (lastSwapWith is TargetViewModel)
                return true;

            if (lastSwapWith is TargetGroupViewModel)
                return true;

            return false;
        }

        public void Swap(TargetTeamViewModel swapWith)
        {
            // Both memberships are copied into lists first. The Swap calls below add to the live
            // ObservableCollections, and enumerating a collection while it changes would throw.
            var currentTargets = Targets.ToList();
            var swapWithTargets = swapWith.Targets.ToList();

            // Every target leaves its current team before any target is added, so nothing is
            // placed twice.
            foreach (var targetViewModel in currentTargets) targetViewModel.RemoveFromTeam();
            foreach (var targetViewModel in swapWithTargets) targetViewModel.RemoveFromTeam();

            foreach (var targetViewModel in currentTargets)
            {
                // Each target of this team moves into the other team, and the other team's targets
                // then move into this one.
                swapWith.Swap(targetViewModel);
            }

            foreach (var targetViewModel in swapWithTargets)
            {
                Swap(targetViewModel);
            }
        }

        public void Swap(TargetViewModel swapWith)
        {
            // RemoveFromTeam is called before Team is reassigned and before the target is added to
            // Targets.
            swapWith.RemoveFromTeam();
            swapWith.Team = this;

            Targets.Add(swapWith);
        }

        public void Swap(TargetGroupViewModel swapWith)
        {
            // Moves each host device of the group into this team, one at a time, through
            // Swap(TargetViewModel).
            swapWith.HostDevices.ForEach(Swap);
        }

        #endregion
    }

}
