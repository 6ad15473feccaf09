/*
 * Keeps a list of team view models for the equipment assignment page, and picks a background image
 * and a tag-mode flag from the session settings when it is built. Count, first team, the left and
 * right splits and device-type uniformity are all computed from the list each time they are read,
 * so Add, Clear and Remove raise change notifications for each of them. Each team in the list is
 * subscribed so that a change to its HostDeviceTypes refreshes AreAllDeviceTypesTheSame. Add and
 * Clear run on the UI thread through UiThread.Invoke, but Remove runs on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
	public class EquipmentAssignmentAlternateWindowViewModel : IcePageViewModel<EquipmentAssignmentAlternateWindowViewModel>
	{
		#region Fields

		private const String tacticalBackgroundPath = "../../Resources/Images/EquipmentAssignmentBackground.png";
		private const String kidFriendlyBackgroundPath = "../../Resources/Images/EquipmentAssignmentBackground2.png";

		#endregion

		#region Constructors

		public EquipmentAssignmentAlternateWindowViewModel(Boolean isRankedSession, SessionMode sessionMode) : base(String.Empty, IcePageType.EquipmentAssignmentWindow)
		{
			EquipmentAssignmentTeamViewModels = new ObservableCollection<EquipmentAssignmentTeamViewModel>();
			// The tactical image is used only for ranked sessions that are not Individual mode, so
			// a ranked Individual session gets the kid-friendly image.
			BackgroundImagePath = isRankedSession && sessionMode != SessionMode.Individual ? tacticalBackgroundPath : kidFriendlyBackgroundPath;
			// True only for unranked sessions.
			IsTradTag = isRankedSession == false;
		}

		#endregion


		#region Public Properties

		public int CountEquipmentAssignmentTeamViewModels { get => EquipmentAssignmentTeamViewModels.Count; }

		public ObservableCollection<EquipmentAssignmentTeamViewModel> EquipmentAssignmentTeamViewModels
		{
			get { return GetValue<ObservableCollection<EquipmentAssignmentTeamViewModel>>(c => EquipmentAssignmentTeamViewModels); }
			set { SetValue(c => EquipmentAssignmentTeamViewModels, value); }
		}

		/// <summary>
		/// This is a deferred LINQ query, so it runs again against the current list every time it
		/// is enumerated.
		/// </summary>
		public IEnumerable<EquipmentAssignmentTeamViewModel> EquipmentAssignmentLeftTeamViewModels { get => EquipmentAssignmentTeamViewModels.Where(x => x.IsRightTeamGroup == false); }

		public IEnumerable<EquipmentAssignmentTeamViewModel> EquipmentAssignmentRightTeamViewModels { get => EquipmentAssignmentTeamViewModels.Where(x => x.IsRightTeamGroup == true); }

		/// <summary>
		/// Null when the list is empty.
		/// </summary>
		public EquipmentAssignmentTeamViewModel FirstEquipmentAssignmentTeamViewModel { get => EquipmentAssignmentTeamViewModels.FirstOrDefault(); }

		public String BackgroundImagePath
		{
			get { return GetValue<String>(c => c.BackgroundImagePath); }
			set { SetValue(c => c.BackgroundImagePath, value); }
		}

		public Boolean IsTradTag
		{
			get { return GetValue<Boolean>(c => c.IsTradTag); }
			set { SetValue(c => c.IsTradTag, value); }
		}

		public Boolean AreAllDeviceTypesTheSame
		{
			// Joins every team's host device types into one sequence, drops NotApplicable, and
			// counts the distinct values. For teams [A, NotApplicable] and [A], there is one
			// group, so the result is true. With no teams, there are zero groups, which is also
			// true.
			get => EquipmentAssignmentTeamViewModels.
				SelectMany(x => x.HostDeviceTypes).Where(x => x != DeviceType.NotApplicable).
				GroupBy(x => x).Count() <= 1;
		}

		#endregion


		#region Methods

		public void Add(EquipmentAssignmentTeamViewModel equipmentAssignmentTeamViewModel)
		{
			UiThread.Invoke(() =>
			{
				// Subscribing here lets a later change to a team's HostDeviceTypes update
				// AreAllDeviceTypesTheSame. Clear and Remove detach the handler again.
				equipmentAssignmentTeamViewModel.PropertyChanged += TeamPropertyChanged;
				EquipmentAssignmentTeamViewModels.Add(equipmentAssignmentTeamViewModel);

				OnPropertyChanged(x => x.CountEquipmentAssignmentTeamViewModels);
				OnPropertyChanged(x => x.FirstEquipmentAssignmentTeamViewModel);
				OnPropertyChanged(x => x.EquipmentAssignmentLeftTeamViewModels);
				OnPropertyChanged(x => x.EquipmentAssignmentRightTeamViewModels);
				OnPropertyChanged(c => c.AreAllDeviceTypesTheSame);
			});
		}

		public void Clear()
		{
			UiThread.Invoke(() =>
			{
				// The handlers are detached before Clear, because the items can't be enumerated
				// afterwards.
				EquipmentAssignmentTeamViewModels.ForEach(x => x.PropertyChanged -= TeamPropertyChanged);
				EquipmentAssignmentTeamViewModels.Clear();

				OnPropertyChanged(x => x.CountEquipmentAssignmentTeamViewModels);
				OnPropertyChanged(x => x.FirstEquipmentAssignmentTeamViewModel);
				OnPropertyChanged(x => x.EquipmentAssignmentLeftTeamViewModels);
				OnPropertyChanged(x => x.EquipmentAssignmentRightTeamViewModels);
				OnPropertyChanged(c => c.AreAllDeviceTypesTheSame);
			});
		}

		public Boolean Remove(EquipmentAssignmentTeamViewModel equipmentAssignmentTeamViewModel)
		{
			// The unsubscribe step and the notifications run only when the item was actually in
			// the list. If it wasn't, this returns false and raises nothing.
			var result = EquipmentAssignmentTeamViewModels.Remove(equipmentAssignmentTeamViewModel);

			if (result)
			{
				equipmentAssignmentTeamViewModel.PropertyChanged -= TeamPropertyChanged;

				OnPropertyChanged(x => x.CountEquipmentAssignmentTeamViewModels);
				OnPropertyChanged(x => x.FirstEquipmentAssignmentTeamViewModel);
				OnPropertyChanged(x => x.EquipmentAssignmentLeftTeamViewModels);
				OnPropertyChanged(x => x.EquipmentAssignmentRightTeamViewModels);
				OnPropertyChanged(c => c.AreAllDeviceTypesTheSame);
			}

			return result;
		}

		private void TeamPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			// Changes to any other team property are ignored.
			if (e.PropertyName == GetPropertyName<EquipmentAssignmentTeamViewModel>(c => c.HostDeviceTypes))
				OnPropertyChanged(c => c.AreAllDeviceTypesTheSame);
		}

		#endregion
	}
}
