/*
 * Concrete GridLength animation types that close the generic animation and key-frame bases over
 * GridLength and GridLengthAnimationHelper, so they can be used directly. The discrete frame takes
 * no helper because it only switches values and never blends them.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System.Windows;

	public class GridLengthAnimation : ValueTypeAnimation<GridLength, GridLengthAnimationHelper>
	{
		/// <summary>
		/// Hides the base Clone so it returns the concrete type. The cast holds because
		/// CreateInstanceCore below creates a GridLengthAnimation for the copy.
		/// </summary>
		public new GridLengthAnimation Clone() => (GridLengthAnimation)base.Clone();

		protected override Freezable CreateInstanceCore() => new GridLengthAnimation();
	}

	/// <summary>
	/// This typed collection is the third type argument of the key-frame animation below.
	/// </summary>
	public class GridLengthKeyFrameCollection : FreezableCollection<KeyFrame<GridLength>>
	{
		protected override Freezable CreateInstanceCore() => new GridLengthKeyFrameCollection();
	}

	public class GridLengthAnimationUsingKeyFrames : AnimationUsingKeyFrames<GridLength, GridLengthAnimationHelper, GridLengthKeyFrameCollection>
	{
		public new GridLengthAnimationUsingKeyFrames Clone() => (GridLengthAnimationUsingKeyFrames)base.Clone();

		protected override Freezable CreateInstanceCore() => new GridLengthAnimationUsingKeyFrames();
	}

	public class DiscreteGridLengthKeyFrame : DiscreteKeyFrame<GridLength>
	{
	}

	public class EasingGridLengthKeyFrame : EasingKeyFrame<GridLength, GridLengthAnimationHelper>
	{
	}

	public class LinearGridLengthKeyFrame : LinearKeyFrame<GridLength, GridLengthAnimationHelper>
	{
	}

	public class SplineGridLengthKeyFrame : SplineKeyFrame<GridLength, GridLengthAnimationHelper>
	{
	}
}
