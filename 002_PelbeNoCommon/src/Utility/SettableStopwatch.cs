/*
 * Wraps a Stopwatch with a settable offset, so elapsed readings can start from a chosen time
 * instead of zero. Every reading adds the private StartTime to the inner stopwatch's value. Set
 * and Restart both restart timing, while Reset stops it and clears the offset.
 */
using System;
using System.Diagnostics;

namespace PelbeNo.Common.Utility
{
	public class SettableStopwatch
	{
        public SettableStopwatch() : this(TimeSpan.Zero, false)
        { }

		private readonly Stopwatch _stopwatch = new Stopwatch();

		public SettableStopwatch(TimeSpan startTime, bool startNow)
		{
			StartTime = startTime;
			if (startNow) Start();
		}

		TimeSpan StartTime { get; set; }

		public TimeSpan Elapsed
		{
			get { return StartTime + _stopwatch.Elapsed; }
		}

		public long ElapsedMilliseconds
		{
			get
			{
				// The offset's fractional milliseconds are truncated. Example: an offset of 1.5 ms
				// plus 10 ms measured gives 11.
				return _stopwatch.ElapsedMilliseconds +
					(long) StartTime.TotalMilliseconds;
			}
		}

		public long ElapsedTicks
		{
			get { return _stopwatch.ElapsedTicks + StartTime.Ticks; }
		}

		public bool IsRunning
		{
			get { return _stopwatch.IsRunning; }
		}


		/// <summary>
		/// This also starts the stopwatch if it was stopped. Example: Set(5 s), then 2 s later
		/// Elapsed reads 7 s.
		/// </summary>
		public void Set(TimeSpan elapsed)
		{
			StartTime = elapsed;
			_stopwatch.Restart();
		}

		public void Start()
		{
			_stopwatch.Start();
		}

		public void Stop()
		{
			_stopwatch.Stop();
		}

		/// <summary>
		/// Unlike Restart, this leaves the stopwatch stopped at zero.
		/// </summary>
		public void Reset()
		{
			StartTime = TimeSpan.Zero;
			_stopwatch.Reset();
		}

		public void Restart()
		{
			StartTime = TimeSpan.Zero;
			_stopwatch.Restart();
		}
	}
}
