using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Whack-a-mole timing: asked once a second, it picks a new random mole (never the one just
    /// picked when there are others) every few seconds and none once the match time is over.
    /// </summary>
    public class MoleSchedule : IMoleSchedule
    {
        private readonly MatchDominatorMole[] _moles;
        private readonly int _matchDurationSeconds;
        private readonly int _secondsPerMole;
        private readonly Random _random = new Random();
        private int _secondsElapsed;
        private MatchDominatorMole _lastMole;

        public MoleSchedule(IEnumerable<MatchDominatorMole> moles, int matchDurationSeconds, int secondsPerMole)
        {
            _moles = moles.ToArray();
            _matchDurationSeconds = matchDurationSeconds;
            _secondsPerMole = Math.Max(1, secondsPerMole);
        }

        public MatchDominatorMole NextDominationBox()
        {
            var second = _secondsElapsed++;
            if (_moles.Length == 0 || second >= _matchDurationSeconds || second % _secondsPerMole != 0)
                return null;

            var candidates = _moles.Length > 1 ? _moles.Where(x => x != _lastMole).ToArray() : _moles;
            _lastMole = candidates[_random.Next(candidates.Length)];
            return _lastMole;
        }

        public void Reset()
        {
            _secondsElapsed = 0;
            _lastMole = null;
        }

        public void DeactivateAllMoles()
        {
            foreach (var mole in _moles)
                mole.Deactivate();
        }
    }
}
