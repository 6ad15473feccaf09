/*
 * Holds timing settings for a flip game and picks a random flip length in whole seconds from the
 * configured range.
 */
using System;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class BasicGameFlipDuration
    {
        private readonly Random _random = new Random();

        public BasicGameFlipDuration(int showSeconds, int minFlipSeconds, int maxFlipSeconds)
        {
            ShowSeconds = showSeconds;
            MinFlipSeconds = minFlipSeconds;
            MaxFlipSeconds = maxFlipSeconds;
        }

        public int MaxFlipSeconds { get; private set; }
        public int MinFlipSeconds { get; private set; }
        public int ShowSeconds { get; private set; }

        public int GetRandomDuration()
        {
            // Random.Next excludes its upper bound: with 2 and 5 the result is 2, 3 or 4, never
            // MaxFlipSeconds.
            var time = _random.Next(MinFlipSeconds, MaxFlipSeconds);
            return time;
        }
    }
}
