/*
 * Represents a named team of targets that can exchange members by swapping with other teams,
 * target groups, single targets or the match setup page. Any change to the Targets collection
 * raises change notifications for NameDisplay and HasMinimumDevices. Each move first calls
 * RemoveFromTeam on a target, then assigns Team and adds the target to Targets.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Controls;

namespace TalroDor.Windows.ViewModels
{
	public class TargetTeamViewModel : BaseViewModel<TargetTeamViewModel>, ISwapTagObject
	{
		#region Constants and Fields

		/// <summary>
		/// HasMinimumDevices becomes true once the team has two targets.
		/// </summary>
		public const int MinimumTargets = 2;

		#endregion

		#region Constructors and Destructors

		public TargetTeamViewModel(string name)
		{
			Name = name;
			Targets = new ObservableCollection<TargetViewModel>();

			Targets.CollectionChanged += TargetsOnCollectionChanged;
		}

		#endregion

		#region Public Properties
		
		public string Name
		{
			get { return GetValue(c => c.Name); }
			set { SetValue(c => c.Name, value, c => c.NameDisplay); }
		}

		/// <summary>
		/// Shows the name alone when there are no targets, or the name with a count, for example
		/// "Red (3)" for three targets.
		/// </summary>
		public string NameDisplay
		{
			get
			{
				if(Targets.Any() == false)
				{
					return this.Name;
				}

				return "{0} ({1})".FormatWith(Name, Targets.Count);
			}
		}

		public ObservableCollection<TargetViewModel> Targets
		{
			get { return GetValue(c => c.Targets); }
			set { SetValue(c => c.Targets, value); }
		}

		public bool HasMinimumDevices
		{
			get { return Targets.Count >= MinimumTargets; }
		}

		#endregion

		#region Swap

		public bool CanSwap(ISwapTagObject swapWith)
		{
			if(swapWith is TargetMatchSetupPageViewModel)
			{
				return true;
			}

			if(swapWith is TargetGroupViewModel)
			{
				return true;
			}

			if(swapWith is TargetViewModel)
			{
				return true;
			}

			if(swapWith is TargetTeamViewModel)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Swapping continues after a target or a group, and stops after a team or the setup page.
		/// </summary>
		public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
		{
			if(lastSwapWith is TargetViewModel)
			{
				return true;
			}

			if(lastSwapWith is TargetGroupViewModel)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Both lists are copied before anything is removed, so later removals cannot change what
		/// gets moved. For example, team A {1,2} and team B {3} become A {3} and B {1,2}.
		/// </summary>
		public void Swap(TargetTeamViewModel swapWith)
		{
			var targetsInFirst = Targets.ToList();
			var targetsInSecond = swapWith.Targets.ToList();

			foreach(var targetViewModel in targetsInFirst)
			{
				targetViewModel.RemoveFromTeam();
			}

			foreach(var targetViewModel in targetsInSecond)
			{
				targetViewModel.RemoveFromTeam();
			}

			foreach(var targetViewModel in targetsInFirst)
			{
				swapWith.Swap(targetViewModel);
			}

			foreach(var targetViewModel in targetsInSecond)
			{
				this.Swap(targetViewModel);
			}
		}

		public void Swap(TargetViewModel swapWith)
		{
			swapWith.RemoveFromTeam();
			swapWith.Team = this;

			Targets.Add(swapWith);
		}

		public void Swap(TargetGroupViewModel swapWith)
		{
			// Each host device in the group is moved into this team one at a time through
			// Swap(TargetViewModel).
			swapWith.HostDevices.ForEach(this.Swap);
		}

		public void Swap(TargetMatchSetupPageViewModel swapWith)
		{
			// Loops over a copy so that Targets can change while the loop runs. Every target
			// leaves the team.
			Targets.ToArray().ForEach(x => x.RemoveFromTeam());
		}
		#endregion

		#region Private Methods

		private void TargetsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			OnPropertyChanged(c => c.NameDisplay);
			OnPropertyChanged(c => c.HasMinimumDevices);
		}

		#endregion
	}
}
