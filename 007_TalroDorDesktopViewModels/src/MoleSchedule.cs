using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels;

/// <summary>
/// Picks which mole a whack-a-mole match lights next. It is asked once a second: every
/// secondsPerMole seconds, until the match length is reached, it answers with a mole picked at
/// random (never the one just lit when there is another), and with null in between.
/// </summary>
public class MoleSchedule
{
    private readonly MatchDeviceMole[] _moles;
    private readonly int _matchDurationSeconds;
    private readonly int _secondsPerMole;
    private readonly Random _random = new Random();
    private int _secondsElapsed;
    private MatchDeviceMole _lastMole;

    public MoleSchedule(IEnumerable<MatchDeviceMole> moles, int matchDurationSeconds, int secondsPerMole)
    {
        _moles = moles.ToArray();
        _matchDurationSeconds = matchDurationSeconds;
        _secondsPerMole = Math.Max(1, secondsPerMole);
    }

    public MatchDeviceMole NextDominationBox()
    {
        var second = _secondsElapsed++;
        if (_moles.Length == 0 || second >= _matchDurationSeconds || second % _secondsPerMole != 0)
            return null;

        var candidates = _moles.Length > 1 ? _moles.Where(x => x != _lastMole).ToArray() : _moles;
        _lastMole = candidates[_random.Next(candidates.Length)];
        return _lastMole;
    }

    /// <summary>
    /// Starts the schedule over from the first second.
    /// </summary>
    public void Reset()
    {
        _secondsElapsed = 0;
        _lastMole = null;
    }

    public void DeactivateAllMoles()
    {
        _moles.ForEach(x => x.Deactivate());
    }
}
