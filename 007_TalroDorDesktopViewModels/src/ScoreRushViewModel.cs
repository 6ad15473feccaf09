/*
 * Runs a timed capture game in which an attacking team must capture a series of domination tubes
 * in order, one round per tube. Check records a shooter's hit on the current round's tube, adds a
 * point and ends the round once every team member has captured it. When enough of the team has
 * captured, a 50 ms dispatcher timer drives the round's countdown, and the tick handler ends the
 * round when its remaining time goes negative. Ending a round clears every team device's capture
 * flag and raises RoundAdvanced, or raises GameWon after the last round. The static round counter
 * is reset by each constructor.
 */
namespace TalroDor.Desktop.ViewModels;

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using Common.Enums;
using Shows;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using DomTubeCaptureState = Common.Enums.DomTubeCaptureState;

public class ScoreRushViewModel : BaseViewModel<ScoreRushViewModel>
{
    private const int SecondsToAutoIncrementRound = 30;
    private const decimal MinTeamFactorForAutoIncrementRound = 0.6666666666666666666666666667M;
    private static int _roundNumber;
    public static readonly int BonusScore = 5;

    public MatchTeamViewModel AttackingTeam { get; }

    public IList<ScoreRushRoundViewModel> Rounds { get; }

    /// <summary>
    /// The index is clamped, so the last round is still returned when the index points past the
    /// end.
    /// </summary>
    public ScoreRushRoundViewModel CurrentRound => Rounds[Math.Min(_currentRoundIndex, Rounds.Count - 1)];

    /// <summary>
    /// Null while the first round is current.
    /// </summary>
    public ScoreRushRoundViewModel PreviousRound => _currentRoundIndex > 0 ? Rounds[_currentRoundIndex - 1] : null;

    private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();

    private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal, UiThread.Dispatcher)
    {
        Interval = TimeSpan.FromMilliseconds(50)
    };

    private int _currentRoundIndex = 0;

    public ScoreRushViewModel(MatchTeamViewModel attackingTeam, IList<MatchHostDeviceViewModel> allOrderedDomTubes)
    {
        _roundNumber = 1;
        AttackingTeam = attackingTeam;
        // Arguments are evaluated left to right, so the third one sees the already incremented
        // counter. With 3 tubes the rounds are numbered 1, 2 and 3, and only the third is built
        // with true, because the counter is 4 = 3 + 1 at that point.
        Rounds = allOrderedDomTubes.Select(x => new ScoreRushRoundViewModel(_roundNumber++, x, _roundNumber == allOrderedDomTubes.Count + 1)).ToList();
        _dispatcherTimer.Tick += _dispatcherTimer_Tick;
        CurrentRound.CaptureState = DomTubeCaptureState.Current;
    }

    private void _dispatcherTimer_Tick(object sender, EventArgs e)
    {
        CurrentRound.UpdateRemainingTime();
        // The round ends only once the remaining time is strictly below zero, not when it reaches
        // exactly zero.
        if (!(CurrentRound.TimeRemaining.TotalSeconds < 0))
        {
            return;
        }

        IncrementRound();
    }

    public int Points
    {
        get { return GetValue<int>( c => c.Points ); }
        set { SetValue<int>( c => c.Points, value ); }
    }

    public bool ShouldStartCountdown
    {
        get { return GetValue<bool>( c => c.ShouldStartCountdown ); }
        set { SetValue<bool>( c => c.ShouldStartCountdown, value ); }
    }

    public bool IsCountdownStarted
    {
        get { return GetValue<bool>( c => c.IsCountdownStarted ); }
        set { SetValue<bool>( c => c.IsCountdownStarted, value ); }
    }

    /// <summary>
    /// The round to 3 places removes decimal noise before the ceiling. A team of 3 gives
    /// 2.0000…0001, which rounds to 2.000 and needs 2 captures rather than 3. A team of 4 gives
    /// 2.667, which needs 3.
    /// </summary>
    private int MinAmountToStartCountdown => (int)Math.Ceiling(Math.Round(AttackingTeam.Count * MinTeamFactorForAutoIncrementRound, 3, MidpointRounding.AwayFromZero));

    public void Check(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox)
    {
        // A shooter whose capture flag is already set for this round is rejected with the same
        // exception as a null one. Flags are cleared only when a round ends.
        if (shooter == null || shooter.HasCapturedTube)
        {
            throw new ArgumentNullException(nameof(shooter));
        }

        // Hits on any tube other than the current round's tube are ignored and score nothing.
        if (dominationBox.Id != CurrentRound.DominationTube.Id)
        {
            return;
        }

        shooter.HasCapturedTube = true;
        Points++;
        // This must run before ShouldStartCountdown is read below, because it recomputes that flag
        // from the new capture count.
        NotifyChanges();
        if (HaveAllPlayersCapturedCurrentTube)
        {
            IncrementRound();
        }
        else
        {
            // True only on the first hit that reaches the minimum while the timer is idle. Later
            // hits see a running timer and fall through to the takeover event.
            if (ShouldStartCountdown)
            {
                _showEventService?.OnDominationHitTwoThirds(shooter, dominationBox);
                StartTimer();
            }
            else
            {
                _showEventService?.OnDominationTakeover(shooter, dominationBox);
            }

            OnCapturedTube(dominationBox);
        }
    }

    public int CountPlayersCapturedCurrentTube => AttackingTeam.CountTeamCapturedTubes;

    public bool HaveAllPlayersCapturedCurrentTube => CountPlayersCapturedCurrentTube == AttackingTeam.Count;

    private void IncrementRound()
    {
        // On the last round the index is not advanced; the timer stops and the game is reported as
        // won.
        if (_currentRoundIndex == Rounds.Count - 1)
        {
            StopTimer();
            OnGameWon();
            return;
        }

        StopTimer();
        _currentRoundIndex++;
        OnPropertyChanged(c => c.CurrentRound);
        OnPropertyChanged(c => c.PreviousRound);
        CurrentRound.CaptureState = DomTubeCaptureState.Current;

        // Cleared so the same shooters can pass the check in Check on the new tube.
        AttackingTeam.TeamHostDevices.ForEach(x => x.HasCapturedTube = false);

        OnRoundAdvanced();
        NotifyChanges();
    }

    public event EventHandler CapturedTube;

    public event EventHandler RoundAdvanced;

    public event EventHandler GameWon;

    protected virtual void OnGameWon()
    {
        GameWon?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnCapturedTube(MatchHostDeviceViewModel matchHostDeviceViewModel)
    {
        CapturedTube?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnRoundAdvanced()
    {
        RoundAdvanced?.Invoke(this, EventArgs.Empty);
    }

    private void NotifyChanges()
    {
        OnPropertyChanged(c => c.CountPlayersCapturedCurrentTube);
        OnPropertyChanged(c => c.HaveAllPlayersCapturedCurrentTube);
        // Requires an idle timer and a capture count at or above the minimum, so it stays false
        // for the rest of a countdown.
        ShouldStartCountdown = !_dispatcherTimer.IsEnabled && !(CountPlayersCapturedCurrentTube < MinAmountToStartCountdown);
        IsCountdownStarted = _dispatcherTimer.IsEnabled;
        // All captured means Captured, some captured means Capturing, and none captured means
        // Current.
        CurrentRound.CaptureState = HaveAllPlayersCapturedCurrentTube ? DomTubeCaptureState.Captured : CountPlayersCapturedCurrentTube > 0 ? DomTubeCaptureState.Capturing : DomTubeCaptureState.Current;
    }

    private void StartTimer()
    {
        CurrentRound.StartAutoIncrementRound();
        IsCountdownStarted = true;
        _dispatcherTimer.Start();
    }

    /// <summary>
    /// Also clears both countdown flags, so the view drops its countdown state even when the game
    /// is stopped from outside.
    /// </summary>
    public void StopTimer()
    {
        _dispatcherTimer.Stop();
        ShouldStartCountdown = false;
        IsCountdownStarted = false;
    }

    public bool Contains(MatchHostDeviceViewModel matchHostDeviceViewModel)
    {
        return AttackingTeam.Contains(matchHostDeviceViewModel);
    }
}
