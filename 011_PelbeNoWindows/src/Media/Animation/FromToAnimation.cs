/*
 * Generic From/To animations. FromToAnimation does the blending, while ValueTypeAnimation and
 * RefTypeAnimation declare From and To as dependency properties and hand them up as objects
 * through FromValue and ToValue. On each tick WPF calls GetCurrentValue, which passes the two ends
 * and the clock's progress to the helper. A concrete animation only chooses the value type and the
 * helper.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System;
	using System.Windows;
	using System.Windows.Media.Animation;
	using PelbeNo.Common.Utility;

	/// <summary>
	/// Animates from From to To, blended by TAnimationHelper. An unset end takes the property's
	/// value before the animation (From) or its base value (To).
	/// </summary>
	public abstract class FromToAnimation<TValue, TAnimationHelper> : AnimationTimeline
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		/// <summary>
		/// The ends as set, or null when unset.
		/// </summary>
		protected abstract object FromValue { get; }
		protected abstract object ToValue { get; }

		public override Type TargetPropertyType => typeof(TValue);

		public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
		{
			// While the clock has no progress the 0 gives the From end. With From unset, To 100,
			// the property at 40 and progress 0.5, a linear helper receives 40 and 100 and gives
			// 70.
			return SingletonOf<TAnimationHelper>.Instance.InterpolateValue(
				(TValue)(FromValue ?? defaultOriginValue),
				(TValue)(ToValue ?? defaultDestinationValue),
				animationClock.CurrentProgress ?? 0);
		}
	}

	/// <summary>
	/// Value types need a nullable TValue? so that From and To can be unset; reference types use
	/// null directly, hence the two subclasses.
	/// </summary>
	public abstract class ValueTypeAnimation<TValue, TAnimationHelper> : FromToAnimation<TValue, TAnimationHelper>
		where TValue : struct
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		public static readonly DependencyProperty FromProperty = DependencyProperty.Register(nameof(From), typeof(TValue?), typeof(ValueTypeAnimation<TValue, TAnimationHelper>));
		public static readonly DependencyProperty ToProperty = DependencyProperty.Register(nameof(To), typeof(TValue?), typeof(ValueTypeAnimation<TValue, TAnimationHelper>));

		public TValue? From
		{
			// The property is registered with no default, so an unset From reads as null and the
			// animation's origin value is used in its place.
			get => (TValue?)GetValue(FromProperty);
			set => SetValue(FromProperty, value);
		}

		public TValue? To
		{
			get => (TValue?)GetValue(ToProperty);
			set => SetValue(ToProperty, value);
		}

		protected override object FromValue => From;
		protected override object ToValue => To;
	}

	public abstract class RefTypeAnimation<TValue, TAnimationHelper> : FromToAnimation<TValue, TAnimationHelper>
		where TValue : class
		where TAnimationHelper : class, IAnimationHelper<TValue>, new()
	{
		public static readonly DependencyProperty FromProperty = DependencyProperty.Register(nameof(From), typeof(TValue), typeof(RefTypeAnimation<TValue, TAnimationHelper>));
		public static readonly DependencyProperty ToProperty = DependencyProperty.Register(nameof(To), typeof(TValue), typeof(RefTypeAnimation<TValue, TAnimationHelper>));

		public TValue From
		{
			// Unset here is likewise null, which FromToAnimation replaces with the origin or
			// destination value.
			get => (TValue)GetValue(FromProperty);
			set => SetValue(FromProperty, value);
		}

		public TValue To
		{
			get => (TValue)GetValue(ToProperty);
			set => SetValue(ToProperty, value);
		}

		protected override object FromValue => From;
		protected override object ToValue => To;
	}
}
