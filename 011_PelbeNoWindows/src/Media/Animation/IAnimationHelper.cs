namespace PelbeNo.Windows.Media.Animation
{
	/// <summary>
	/// Blends two values of one type, for the animations and key frames of that type.
	/// </summary>
	public interface IAnimationHelper<TValue>
	{
		/// <summary>
		/// The value the given fraction of the way from one value to the other: from at 0, to at 1.
		/// </summary>
		TValue InterpolateValue(TValue from, TValue to, double progress);
	}
}
