/*
 * Generic key frames that each map a segment progress in [0, 1] from a base value toward their own
 * Value. KeyFrame checks the range and then calls InterpolateValueCore. The discrete frame jumps
 * at the end of the segment, and the linear frame blends through a shared helper. The easing and
 * spline frames reshape progress before passing it to the linear blend.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System;
	using System.Windows;
	using System.Windows.Media.Animation;
	using PelbeNo.Common.Utility;

	public abstract class KeyFrame<TValue> : Freezable, IKeyFrame
	{
		/// <summary>
		/// Both properties are registered in the static constructor once for each closed TValue, so
		/// every TValue gets its own pair. KeyTime defaults to Uniform.
		/// </summary>
		public static readonly DependencyProperty KeyTimeProperty;
		public static readonly DependencyProperty ValueProperty;

		static KeyFrame()
		{
			var type = typeof(KeyFrame<TValue>);

			KeyTimeProperty = DependencyProperty.Register(
				nameof(KeyTime),
				typeof(KeyTime),
				type,
				new PropertyMetadata(KeyTime.Uniform));

			ValueProperty = DependencyProperty.Register(
				nameof(Value),
				typeof(TValue),
				type);
		}

		protected abstract TValue InterpolateValueCore(TValue baseValue, double keyFrameProgress);

		protected KeyFrame() { }

		protected KeyFrame(TValue value) => Value = value;

		protected KeyFrame(TValue value, KeyTime keyTime)
			: this(value) => KeyTime = keyTime;

		public TValue Value
		{
			get => (TValue)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		object IKeyFrame.Value
		{
			get => Value;
			set { Value = (TValue)value; }
		}

		public KeyTime KeyTime
		{
			get => (KeyTime)GetValue(KeyTimeProperty);
			set => SetValue(KeyTimeProperty, value);
		}

		public TValue InterpolateValue(TValue baseValue, double keyFrameProgress)
		{
			// A progress outside 0..1 is rejected here, so no Core override has to check it. For
			// example, 1.2 throws and 1.0 passes.
			if (keyFrameProgress < 0 || keyFrameProgress > 1)
				throw new ArgumentOutOfRangeException(nameof(keyFrameProgress));

			return InterpolateValueCore(baseValue, keyFrameProgress);
		}
	}

	public class DiscreteKeyFrame<TValue> : KeyFrame<TValue>
	{
		public DiscreteKeyFrame() { }

		public DiscreteKeyFrame(TValue value) : base(value) { }

		public DiscreteKeyFrame(TValue value, KeyTime keyTime) : base(value, keyTime) { }

		protected override Freezable CreateInstanceCore() => new DiscreteKeyFrame<TValue>();

		protected override TValue InterpolateValueCore(TValue baseValue, double keyFrameProgress)
		{
			// The frame holds baseValue for the whole segment and switches only when progress is
			// exactly 1. At 0.99 it still returns baseValue.
			return keyFrameProgress < 1 ? baseValue : Value;
		}
	}

	public class LinearKeyFrame<TValue, TAnimationHelper> : KeyFrame<TValue>
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		public LinearKeyFrame() { }

		public LinearKeyFrame(TValue value) : base(value) { }

		public LinearKeyFrame(TValue value, KeyTime keyTime) : base(value, keyTime) { }

		protected override Freezable CreateInstanceCore() => new LinearKeyFrame<TValue, TAnimationHelper>();

		protected override TValue InterpolateValueCore(TValue baseValue, double keyFrameProgress)
		{
			// The ends return the given values without calling the helper, so a segment starts and
			// ends exactly on them.
			if (keyFrameProgress == 0)
				return baseValue;

			if (keyFrameProgress == 1)
				return Value;

			return AnimationHelper.InterpolateValue(baseValue, Value, keyFrameProgress);
		}

		protected static readonly IAnimationHelper<TValue> AnimationHelper = SingletonOf<TAnimationHelper>.Instance;
	}

	public class EasingKeyFrame<TValue, TAnimationHelper> : LinearKeyFrame<TValue, TAnimationHelper>
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		public static readonly DependencyProperty EasingFunctionProperty;

		static EasingKeyFrame()
		{
			var type = typeof(EasingKeyFrame<TValue, TAnimationHelper>);

			EasingFunctionProperty = DependencyProperty.Register(
				nameof(EasingFunction),
				typeof(IEasingFunction),
				type);
		}

		public EasingKeyFrame() { }

		public EasingKeyFrame(TValue value) : base(value) { }

		public EasingKeyFrame(TValue value, KeyTime keyTime) : base(value, keyTime) { }

		public EasingKeyFrame(TValue value, KeyTime keyTime, IEasingFunction easingFunction) : base(value, keyTime) => EasingFunction = easingFunction;

		protected override Freezable CreateInstanceCore() => new EasingKeyFrame<TValue, TAnimationHelper>();

		protected override TValue InterpolateValueCore(TValue baseValue, double keyFrameProgress)
		{
			// Without an easing function the progress passes through unchanged and the frame acts
			// as a linear one. An eased value such as 1.1 reaches the helper unchecked, because
			// the range check has already run.
			var easingFunction = EasingFunction;
			if (easingFunction != null)
				keyFrameProgress = easingFunction.Ease(keyFrameProgress);

			return base.InterpolateValueCore(baseValue, keyFrameProgress);
		}

		public IEasingFunction EasingFunction
		{
			get => (IEasingFunction)GetValue(EasingFunctionProperty);
			set => SetValue(EasingFunctionProperty, value);
		}
	}

	public class SplineKeyFrame<TValue, TAnimationHelper> : LinearKeyFrame<TValue, TAnimationHelper>
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		public static readonly DependencyProperty KeySplineProperty;

		static SplineKeyFrame()
		{
			var type = typeof(SplineKeyFrame<TValue, TAnimationHelper>);

			KeySplineProperty = DependencyProperty.Register(
				nameof(KeySpline),
				typeof(KeySpline),
				type,
				new PropertyMetadata(new KeySpline()));
		}

		public SplineKeyFrame() { }

		public SplineKeyFrame(TValue value) : base(value) { }

		public SplineKeyFrame(TValue value, KeyTime keyTime, KeySpline keySpline = null) : base(value, keyTime)
		{
			if (keySpline != null)
				KeySpline = keySpline;
		}

		protected override Freezable CreateInstanceCore() => new SplineKeyFrame<TValue, TAnimationHelper>();

		protected override TValue InterpolateValueCore(TValue baseValue, double keyFrameProgress)
		{
			// The ends skip the spline so that 0 and 1 still hit the exact values. The default
			// KeySpline, with control points (0,0) and (1,1), leaves progress linear.
			if (keyFrameProgress != 0 && keyFrameProgress != 1)
				keyFrameProgress = KeySpline.GetSplineProgress(keyFrameProgress);

			return base.InterpolateValueCore(baseValue, keyFrameProgress);
		}

		public KeySpline KeySpline
		{
			get => (KeySpline)GetValue(KeySplineProperty);
			// Null becomes a default spline, so InterpolateValueCore never calls GetSplineProgress
			// on null.
			set => SetValue(KeySplineProperty, value ?? new KeySpline());
		}
	}
}
