/*
 * Holds the display state of one round built around a domination tube device: the round number,
 * the tube and its name, the capture state and a countdown. StartAutoIncrementRound sets a
 * deadline 30 seconds ahead, and each UpdateRemainingTime call recomputes TimeRemaining from it,
 * so a caller must call it repeatedly for the countdown to move.
 */
using System;
using TalroDor.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ScoreRushRoundViewModel : BaseViewModel<ScoreRushRoundViewModel>
    {
        public ScoreRushRoundViewModel(double roundNumber, MatchHostDeviceViewModel dominationTube, bool isFinalRound)
        {
            DominationTube = dominationTube;
            RoundNumber = roundNumber;
            // Copied once, so a later rename of the device is not reflected here.
            TubeDisplayName = dominationTube.HostDeviceName;
            IsFinalRound = isFinalRound;
        }

        public string TubeDisplayName
        {
            get => GetValue(c => c.TubeDisplayName);
            set => SetValue(c => c.TubeDisplayName, value);
        }

        private const int SecondsToAutoIncrementRound = 30;

        public void StartAutoIncrementRound()
        {
            _countdownEndOfRound = DateTime.Now.AddSeconds(SecondsToAutoIncrementRound);
        }

        public double RoundNumber
        {
            get => GetValue(c => c.RoundNumber);
            set => SetValue(c => c.RoundNumber, value);
        }
        
        public bool IsFinalRound
        {
            get => GetValue(c => c.IsFinalRound);
            set => SetValue(c => c.IsFinalRound, value);
        }

        public DomTubeCaptureState CaptureState
        {
            get => GetValue(c => c.CaptureState);
            set => SetValue(c => c.CaptureState, value);
        }

        public MatchHostDeviceViewModel DominationTube
        {
            get => GetValue(c => c.DominationTube);
            set => SetValue(c => c.DominationTube, value);
        }

        public TimeSpan TimeRemaining
        {
            get => GetValue(c => c.TimeRemaining);
            set => SetValue(c => c.TimeRemaining, value);
        }

        private DateTime _countdownEndOfRound;

        public void UpdateRemainingTime()
        {
            // Goes negative once the deadline has passed. Before StartAutoIncrementRound is
            // called, the deadline is the default DateTime, which gives a large negative span.
            TimeRemaining = _countdownEndOfRound - DateTime.Now;
        }
    }
}
