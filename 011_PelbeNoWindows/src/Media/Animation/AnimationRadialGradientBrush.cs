/*
 * Concrete RadialGradientBrush types that close the reference-type animation base and the generic
 * key-frame bases over RadialGradientBrush. The blending frames take
 * RadialGradientBrushAnimationHelper to mix two brushes, and the discrete frame needs none because
 * it switches values instead of mixing them.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System.Windows;
	using System.Windows.Media;

	public class RadialGradientBrushAnimation : RefTypeAnimation<RadialGradientBrush, RadialGradientBrushAnimationHelper>
	{
		public new RadialGradientBrushAnimation Clone() => (RadialGradientBrushAnimation)base.Clone();

		/// <summary>
		/// Clone and freezing create copies through this factory, and the typed Clone above casts
		/// the result. Returning any other type here would make that cast throw.
		/// </summary>
		protected override Freezable CreateInstanceCore() => new RadialGradientBrushAnimation();
	}

	public class RadialGradientBrushKeyFrameCollection : FreezableCollection<KeyFrame<RadialGradientBrush>>
	{
		protected override Freezable CreateInstanceCore() => new RadialGradientBrushKeyFrameCollection();
	}

	/// <summary>
	/// The key-frame animation is closed over the typed RadialGradientBrushKeyFrameCollection
	/// declared above.
	/// </summary>
	public class RadialGradientBrushAnimationUsingKeyFrames : AnimationUsingKeyFrames<RadialGradientBrush, RadialGradientBrushAnimationHelper, RadialGradientBrushKeyFrameCollection>
	{
		public new RadialGradientBrushAnimationUsingKeyFrames Clone() => (RadialGradientBrushAnimationUsingKeyFrames)base.Clone();

		protected override Freezable CreateInstanceCore() => new RadialGradientBrushAnimationUsingKeyFrames();
	}

	public class DiscreteRadialGradientBrushKeyFrame : DiscreteKeyFrame<RadialGradientBrush>
	{
	}

	public class EasingRadialGradientBrushKeyFrame : EasingKeyFrame<RadialGradientBrush, RadialGradientBrushAnimationHelper>
	{
	}

	public class LinearRadialGradientBrushKeyFrame : LinearKeyFrame<RadialGradientBrush, RadialGradientBrushAnimationHelper>
	{
	}

	public class SplineRadialGradientBrushKeyFrame : SplineKeyFrame<RadialGradientBrush, RadialGradientBrushAnimationHelper>
	{
	}
}
