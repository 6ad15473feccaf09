/*
 * Groups target view models under a name and id, and derives a visibility flag and a label from
 * how many members are shown as unassigned. The constructor subscribes to the collection's change
 * event and to each member's property changes, so a change in membership or in a member's
 * ShowInUnassigned raises notifications for IsVisible and NameDisplay. Dispose removes those
 * subscriptions and empties the collection. As a swap participant it accepts only
 * TargetTeamViewModel partners, and swapping hands each unassigned-shown member to the team.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class TargetGroupViewModel : BaseViewModel<TargetGroupViewModel>,
        ISwapTagObject
    {
        public TargetGroupViewModel(string name, IEnumerable<TargetViewModel> hostDevices, Guid id)
        {
            Id = id;
            Name = name;
            HostDevices = new ObservableCollection<TargetViewModel>(hostDevices);
            HostDevices.CollectionChanged += HostDevicesCollectionChanged;
            foreach (TargetViewModel targetViewModel in HostDevices)
                targetViewModel.PropertyChanged += HostDevicePropertyChanged;
        }

        /// <summary>
        /// Builds an empty group from a stored device group; members added later through
        /// HostDevices get subscribed by the collection handler.
        /// </summary>
        public TargetGroupViewModel(IArmoryDeviceGroup armoryDeviceGroup)
            : this(armoryDeviceGroup.Name, new TargetViewModel[0], armoryDeviceGroup.Id)
        {
        }

        public Guid Id { get; private set; }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public ObservableCollection<TargetViewModel> HostDevices
        {
            get { return GetValue(c => c.HostDevices); }
            set { SetValue(c => c.HostDevices, value); }
        }

        public bool IsVisible
        {
            // True when at least one member has ShowInUnassigned set; an empty group is never
            // visible.
            get { return HostDevices.Any(x => x.ShowInUnassigned); }
        }

        public string NameDisplay
        {
            // For example a group named Lab with three members, two of them shown as unassigned,
            // displays "Lab (2)".
            get { return string.Format("{0} ({1})", Name, HostDevices.Count(h => h.ShowInUnassigned)); }
        }

        private void HostDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowInUnassigned feeds the two derived properties, so changes to any other
            // member property are ignored.
            if (e.PropertyName == GetPropertyName<TargetViewModel>(c => c.ShowInUnassigned))
            {
                OnPropertyChanged(c => c.IsVisible);
                OnPropertyChanged(c => c.NameDisplay);
            }
        }

        private void HostDevicesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TargetViewModel item in e.NewItems.OfType<TargetViewModel>())
                    item.PropertyChanged += HostDevicePropertyChanged;
            }
            else if (e.OldItems != null)
            {
                foreach (TargetViewModel item in e.OldItems.OfType<TargetViewModel>())
                    item.PropertyChanged -= HostDevicePropertyChanged;
            }
            // Raised for every kind of collection change, because the member count behind both
            // derived values may have moved.
            OnPropertyChanged(c => c.IsVisible);
            OnPropertyChanged(c => c.NameDisplay);
        }

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                // The lock and this check make any second call return early without touching the
                // collection again.
                if (Disposed)
                    return;

                if (disposing)
                {
                    HostDevices.CollectionChanged -= HostDevicesCollectionChanged;
                    foreach (TargetViewModel hostDevice in HostDevices)
                        hostDevice.PropertyChanged -= HostDevicePropertyChanged;
                    // The handler was removed above, so clearing here raises no IsVisible or
                    // NameDisplay notifications.
                    HostDevices.Clear();
                }

                base.Dispose(disposing);
            }
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            // Swapping goes on while any member has no team; the previous swap partner is not
            // consulted.
            return HostDevices.Any(x => x.HasTeam == false);
        }

        public bool CanSwap(ISwapTagObject swapWith)
        {
            if (swapWith is TargetTeamViewModel)
                return true;
            return false;
        }

        public void Swap(TargetTeamViewModel swapWith)
        {
            // Only members currently shown as unassigned are handed over, each through the team's
            // own Swap.
            foreach (TargetViewModel targetViewModel in HostDevices.Where(x => x.ShowInUnassigned))
                swapWith.Swap(targetViewModel);
        }

        public bool Contains(TargetViewModel targetViewModel)
        {
            return HostDevices.Contains(targetViewModel);
        }

        public void Update(IArmoryDeviceGroup armoryDeviceGroup)
        {
            // Only the name is refreshed; membership is left as it is.
            Name = armoryDeviceGroup.Name;
        }
    }
}
