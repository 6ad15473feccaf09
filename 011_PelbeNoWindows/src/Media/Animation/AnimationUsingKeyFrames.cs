namespace PelbeNo.Windows.Media.Animation
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;

	/// <summary>
	/// Animates through KeyFrames. Each frame runs from the previous frame's value (the property's
	/// value before the animation, for the first) to its own, between the two frames' key times. A
	/// time key time is taken as it is, a percent one as a share of the duration, and uniform and
	/// paced ones are spread evenly. Without a duration the last key time ends the animation.
	/// </summary>
	[ContentProperty(nameof(KeyFrames))]
	public abstract class AnimationUsingKeyFrames<TValue, TAnimationHelper, TKeyFrameCollection> : AnimationTimeline
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
		where TKeyFrameCollection : FreezableCollection<KeyFrame<TValue>>, new()
	{
		public static readonly DependencyProperty KeyFramesProperty = DependencyProperty.Register(nameof(KeyFrames), typeof(TKeyFrameCollection), typeof(AnimationUsingKeyFrames<TValue, TAnimationHelper, TKeyFrameCollection>));

		protected AnimationUsingKeyFrames()
		{
			KeyFrames = new TKeyFrameCollection();
		}

		public TKeyFrameCollection KeyFrames
		{
			get => (TKeyFrameCollection)GetValue(KeyFramesProperty);
			set => SetValue(KeyFramesProperty, value);
		}

		public override Type TargetPropertyType => typeof(TValue);

		protected override Duration GetNaturalDurationCore(Clock clock)
		{
			var last = KeyFrames.Select(f => f.KeyTime).Where(k => k.Type == KeyTimeType.TimeSpan).Select(k => k.TimeSpan).DefaultIfEmpty(TimeSpan.Zero).Max();
			return new Duration(last);
		}

		public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
		{
			var frames = KeyFrames;
			if (frames == null || frames.Count == 0)
				return defaultDestinationValue;

			var total = Duration.HasTimeSpan ? Duration.TimeSpan : GetNaturalDurationCore(animationClock).TimeSpan;
			var times = frames.Select((frame, index) => ResolveKeyTime(frame.KeyTime, index, frames.Count, total)).ToArray();
			var order = Enumerable.Range(0, frames.Count).OrderBy(i => times[i]).ToArray();
			var now = animationClock.CurrentTime ?? TimeSpan.Zero;

			var value = (TValue)defaultOriginValue;
			var start = TimeSpan.Zero;
			foreach (var i in order)
			{
				if (now < times[i])
				{
					var length = (times[i] - start).TotalMilliseconds;
					var progress = length <= 0 ? 1 : (now - start).TotalMilliseconds / length;
					return frames[i].InterpolateValue(value, Math.Max(0, Math.Min(1, progress)));
				}

				value = frames[i].Value;
				start = times[i];
			}

			return value;
		}

		private static TimeSpan ResolveKeyTime(KeyTime keyTime, int index, int count, TimeSpan total)
		{
			switch (keyTime.Type)
			{
				case KeyTimeType.TimeSpan:
					return keyTime.TimeSpan;
				case KeyTimeType.Percent:
					return TimeSpan.FromTicks((long)(total.Ticks * keyTime.Percent));
				default:
					return TimeSpan.FromTicks(total.Ticks * (index + 1) / count);
			}
		}
	}
}
