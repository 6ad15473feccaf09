/*
 * Represents a named group of targets that drag-and-drop swap logic can move onto a team. The
 * group tracks its devices' ShowInUnassigned flags to decide whether it is visible and how many
 * members its label shows. It subscribes to every device's PropertyChanged and to the collection's
 * CollectionChanged, keeps those subscriptions in step as items are added or removed, and drops
 * them all on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data;


namespace TalroDor.Desktop.ViewModels
{
    public class TargetGroupViewModel : BaseViewModel<TargetGroupViewModel>, ISwapTagObject
    {

        public TargetGroupViewModel(string name, IEnumerable<TargetViewModel> hostDevices, Guid id)
        {
            Id = id;
            Name = name;
            // The collection is created and subscribed here so the initial devices get the same
            // per-item handler that later additions get in HostDevicesCollectionChanged.
            HostDevices = new ObservableCollection<TargetViewModel>(hostDevices);
            HostDevices.CollectionChanged += HostDevicesCollectionChanged;

            foreach (var h in HostDevices)
            {
                h.PropertyChanged += HostDevicePropertyChanged;
            }
        }

        /// <summary>
        /// Groups built from an ArmoryDeviceGroup start with no devices; only the name and id are
        /// copied.
        /// </summary>
        public TargetGroupViewModel(ArmoryDeviceGroup armoryDeviceGroup) :
            this(armoryDeviceGroup.Name, new TargetViewModel[0], armoryDeviceGroup.Id)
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

        public bool IsVisible => HostDevices.Any(x => x.ShowInUnassigned);

        /// <summary>
        /// Counts only members still shown as unassigned. For example, a group "North" with 3
        /// devices, 2 of them unassigned, reads "North (2)".
        /// </summary>
        public string NameDisplay => $"{Name} ({HostDevices.Count(h => h.ShowInUnassigned)})";

        private void HostDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the ShowInUnassigned property affects the visibility and label, so changes to
            // any other property are ignored.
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
                foreach (var item in e.NewItems.OfType<TargetViewModel>())
                {
                    item.PropertyChanged += HostDevicePropertyChanged;
                }
            }

            // Removed items are unsubscribed so their later changes no longer refresh this group.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems.OfType<TargetViewModel>())
                {
                    item.PropertyChanged -= HostDevicePropertyChanged;
                }
            }

            OnPropertyChanged(c => c.IsVisible);
            OnPropertyChanged(c => c.NameDisplay);
        }

        protected override void Dispose(bool disposing)
        {
            // The Disposed check under the lock makes a second Dispose call return without
            // repeating the teardown.
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    // The collection handler is detached before Clear, so clearing neither raises
                    // this group's notifications nor touches the per-item handlers again.
                    HostDevices.CollectionChanged -= HostDevicesCollectionChanged;
                    foreach (var h in HostDevices)
                        h.PropertyChanged -= HostDevicePropertyChanged;

                    HostDevices.Clear();
                }

                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// The argument is ignored. Swapping continues while any member has no team.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return HostDevices.Any(x => !x.HasTeam);
        }

        /// <summary>
        /// Only a TargetTeamViewModel is an accepted swap target.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            if (swapWith is TargetTeamViewModel)
                return true;

            return false;
        }

        public void Swap(TargetTeamViewModel swapWith)
        {
            // Hands each member currently shown as unassigned to the team's Swap, one at a time.
            foreach (var t in HostDevices.Where(x => x.ShowInUnassigned))
            {
                swapWith.Swap(t);
            }
        }

        public bool Contains(TargetViewModel targetViewModel)
        {
            return HostDevices.Contains(targetViewModel);
        }

        /// <summary>
        /// Refreshes only the name; the id and member devices are left as they are.
        /// </summary>
        public void Update(ArmoryDeviceGroup armoryDeviceGroup)
        {
            Name = armoryDeviceGroup.Name;
        }

    }
}
