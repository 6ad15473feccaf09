/*
 * Describes one timer tick: the time still remaining, the time elapsed since the previous tick,
 * whether the countdown has finished, and whether the tick is marked significant. All values are
 * fixed at construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class DurationDispatchTimerTickEventArgs : EventArgs
	{
		public DurationDispatchTimerTickEventArgs(TimeSpan remainingTimeSpan, bool isFinished, TimeSpan timeSinceLastTick, bool isSignificantTick)
		{
			RemainingTimeSpan = remainingTimeSpan;
			IsFinished = isFinished;
			TimeSinceLastTick = timeSinceLastTick;
			IsSignificantTick = isSignificantTick;
		}

		public bool IsFinished { get; private set; }

		public TimeSpan RemainingTimeSpan { get; }
		public TimeSpan TimeSinceLastTick { get; }
		public bool IsSignificantTick { get; }
	}
}
