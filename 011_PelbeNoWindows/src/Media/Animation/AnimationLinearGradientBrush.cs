/*
 * Concrete LinearGradientBrush types built over the reference-type animation base and the generic
 * key-frame bases. Each blending frame is closed over LinearGradientBrushAnimationHelper, which
 * does the interpolation. The discrete frame needs no helper because it keeps the base value until
 * the end of its segment and then takes its own value.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System.Windows;
	using System.Windows.Media;

	public class LinearGradientBrushAnimation : RefTypeAnimation<LinearGradientBrush, LinearGradientBrushAnimationHelper>
	{
		public new LinearGradientBrushAnimation Clone() => (LinearGradientBrushAnimation)base.Clone();

		/// <summary>
		/// Freezable.Clone builds its copy through CreateInstanceCore, so this override must return
		/// this exact type. Otherwise the cast in Clone above would fail at run time.
		/// </summary>
		protected override Freezable CreateInstanceCore() => new LinearGradientBrushAnimation();
	}

	/// <summary>
	/// Key-frame collection typed for this brush and passed as the collection type argument of the
	/// key-frame animation below.
	/// </summary>
	public class LinearGradientBrushKeyFrameCollection : FreezableCollection<KeyFrame<LinearGradientBrush>>
	{
		protected override Freezable CreateInstanceCore() => new LinearGradientBrushKeyFrameCollection();
	}

	public class LinearGradientBrushAnimationUsingKeyFrames : AnimationUsingKeyFrames<LinearGradientBrush, LinearGradientBrushAnimationHelper, LinearGradientBrushKeyFrameCollection>
	{
		public new LinearGradientBrushAnimationUsingKeyFrames Clone() => (LinearGradientBrushAnimationUsingKeyFrames)base.Clone();

		protected override Freezable CreateInstanceCore() => new LinearGradientBrushAnimationUsingKeyFrames();
	}

	public class DiscreteLinearGradientBrushKeyFrame : DiscreteKeyFrame<LinearGradientBrush>
	{
	}

	public class EasingLinearGradientBrushKeyFrame : EasingKeyFrame<LinearGradientBrush, LinearGradientBrushAnimationHelper>
	{
	}

	public class LinearLinearGradientBrushKeyFrame : LinearKeyFrame<LinearGradientBrush, LinearGradientBrushAnimationHelper>
	{
	}

	public class SplineLinearGradientBrushKeyFrame : SplineKeyFrame<LinearGradientBrush, LinearGradientBrushAnimationHelper>
	{
	}
}
