using System;
using System.Threading;
using System.Timers;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using Timer = System.Timers.Timer;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// Scoreboard for box control: the score grows every 500 ms while the team holds at least one
	/// box.
	/// </summary>
	public class ScoreDominationViewModel : BaseViewModel<ScoreDominationViewModel>
	{
		private readonly Timer _updateTimer;

		public ScoreDominationViewModel(MatchTeamViewModel team, double maxScore)
		{
			MaxScore = maxScore;
			Team = team;

			// The interval of 500 ms works together with the division by 2 in
			// UpdateTimerOnElapsed.
			_updateTimer = new Timer(500) { };
			_updateTimer.Elapsed += UpdateTimerOnElapsed;
		}

		/// <summary>
		///     Gets or sets the Team associated to the scoreboard
		/// </summary>
		public MatchTeamViewModel Team
		{
			get { return GetValue(c => c.Team); }
			set { SetValue(c => c.Team, value); }
		}

		/// <summary>
		///     Gets or sets the number of domination boxes controlled by the team
		/// </summary>
		public int DominationBoxesControlled
		{
			get { return GetValue(c => c.DominationBoxesControlled); }
			set { SetValue(c => c.DominationBoxesControlled, value, c => c.HasDominationBoxesInControl); }
		}

		/// <summary>
		///     Gets if the team controls any domination boxes
		/// </summary>
		public bool HasDominationBoxesInControl
		{
			get { return DominationBoxesControlled > 0; }
		}

		/// <summary>
		///     Gets or sets the Score associated to the scoreboard
		/// </summary>
		public double Score
		{
			// The stored score may go past MaxScore, but callers always see it capped.
			get { return Math.Min(MaxScore, GetValue(c => c.Score)); }
			set { SetValue(c => c.Score, value, c => c.ScoreDisplay); }
		}

		public double ScoreDisplay
		{
			get { return Math.Round(Score); }
		}

		public double MaxScore
		{
			get { return GetValue(c => c.MaxScore); }
			// Changing MaxScore also raises a change for Score, because the cap changes what Score
			// returns.
			set { SetValue(c => c.MaxScore, value, c => c.Score); }
		}

		/// <summary>
		///     Adds a domination box that is "controlled" and turns the timer on if it is the first one
		/// </summary>
		public void AddDominationBox()
		{
			DominationBoxesControlled++;

			// Start is called on every add; starting a timer that is already running has no
			// further effect.
			_updateTimer.Start();
		}

		/// <summary>
		///     Removes a domination box that is "controlled" and turns the timer off if it is the last one
		/// </summary>
		public void RemoveDominationBox()
		{
			// Nothing stops the count from going below zero; once it is negative, the timer is not
			// stopped at zero.
			DominationBoxesControlled--;

			if (DominationBoxesControlled == 0)
			{
				_updateTimer.Stop();
			}
		}

		/// <summary>
		///     Explicit stopping of the timer
		/// </summary>
		public void StopScoring()
		{
			_updateTimer.Stop();
		}

		/// <summary>
		///     Resets the View model back to the default values preparing it to be used again.
		/// </summary>
		public void Reset()
		{
			StopScoring();
			Score = 0;
			DominationBoxesControlled = 0;
		}

		private void UpdateTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			// A guard against a tick that fires after the last box is removed but before the timer
			// has stopped.
			if (DominationBoxesControlled == 0) return;

			// Each box adds 0.5 per 500 ms tick, which is 1 point per second: 3 boxes add 1.5 per
			// tick, or 3 per second.
			Score += (double)DominationBoxesControlled / 2;
		}
	}
}
