/*
 * A target practice result with the player name, level, speed in seconds and creation time.
 */
using System;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ITargetMatch
    {
        string PlayerName { get; }

        TargetMatchLevel Level { get; }

        double SpeedSeconds { get; }

        DateTime Created { get; }
    }
}
