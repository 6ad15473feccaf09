/*
 * A target match record: creation time, id, level, player name and speed in seconds.
 */
using System;

using TalroDor.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface ITargetMatch
    {
        DateTime Created { get; }
        Guid Id { get; }
        TargetMatchLevel Level { get; }
        string PlayerName { get; }
        double SpeedSeconds { get; }
    }
}
