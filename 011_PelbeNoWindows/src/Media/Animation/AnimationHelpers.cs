/*
 * Linear blending helpers for the animations. GridLengthAnimationHelper holds the shared Blend
 * overloads for doubles, points and gradient stop collections, and the two gradient brush helpers
 * build a new brush from them, blending each geometric value and the opacity the same way. Each
 * call returns a new object and leaves both inputs as they are. Progress is used as given, with no
 * clamping to 0..1.
 */
namespace PelbeNo.Windows.Media.Animation
{
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Blends GridLength values; the result takes the unit of the value it moves to.
	/// </summary>
	public class GridLengthAnimationHelper : IAnimationHelper<GridLength>
	{
		public GridLength InterpolateValue(GridLength from, GridLength to, double progress)
		{
			// The raw numbers are blended whatever their units, then given the target's unit: 100
			// pixels to 2 star at 0.5 gives 100 + (2 - 100) * 0.5 = 51 star.
			return new GridLength(Blend(from.Value, to.Value, progress), to.GridUnitType);
		}

		/// <summary>
		/// From 10 to 20 at 0.25 gives 12.5; 0 gives from and 1 gives to.
		/// </summary>
		internal static double Blend(double from, double to, double progress) => from + (to - from) * progress;

		internal static Point Blend(Point from, Point to, double progress) => new Point(Blend(from.X, to.X, progress), Blend(from.Y, to.Y, progress));

		/// <summary>
		/// Blends the stops of two gradients pairwise; the result has the target's stops, and a
		/// source with fewer stops repeats its last one.
		/// </summary>
		internal static GradientStopCollection Blend(GradientStopCollection from, GradientStopCollection to, double progress)
		{
			var stops = new GradientStopCollection();
			for (int i = 0; i < to.Count; i++)
			{
				// With 2 source stops and 3 target stops, target stop 2 blends from source stop 1;
				// an empty source uses each target stop for both ends, so the stops come out
				// unchanged.
				var source = from.Count == 0 ? to[i] : from[System.Math.Min(i, from.Count - 1)];
				// Each channel is blended as a double and cast to byte, which truncates: alpha 0
				// to 255 at 0.5 gives 127.5, stored as 127.
				var color = Color.FromArgb(
					(byte)Blend(source.Color.A, to[i].Color.A, progress),
					(byte)Blend(source.Color.R, to[i].Color.R, progress),
					(byte)Blend(source.Color.G, to[i].Color.G, progress),
					(byte)Blend(source.Color.B, to[i].Color.B, progress));
				stops.Add(new GradientStop(color, Blend(source.Offset, to[i].Offset, progress)));
			}

			return stops;
		}
	}

	public class LinearGradientBrushAnimationHelper : IAnimationHelper<LinearGradientBrush>
	{
		public LinearGradientBrush InterpolateValue(LinearGradientBrush from, LinearGradientBrush to, double progress)
		{
			// The stop count follows the target brush, through the shared stop Blend.
			return new LinearGradientBrush(GridLengthAnimationHelper.Blend(from.GradientStops, to.GradientStops, progress))
			{
				StartPoint = GridLengthAnimationHelper.Blend(from.StartPoint, to.StartPoint, progress),
				EndPoint = GridLengthAnimationHelper.Blend(from.EndPoint, to.EndPoint, progress),
				Opacity = GridLengthAnimationHelper.Blend(from.Opacity, to.Opacity, progress)
			};
		}
	}

	public class RadialGradientBrushAnimationHelper : IAnimationHelper<RadialGradientBrush>
	{
		public RadialGradientBrush InterpolateValue(RadialGradientBrush from, RadialGradientBrush to, double progress)
		{
			// Center, origin and both radii are blended like the linear brush's points.
			return new RadialGradientBrush(GridLengthAnimationHelper.Blend(from.GradientStops, to.GradientStops, progress))
			{
				Center = GridLengthAnimationHelper.Blend(from.Center, to.Center, progress),
				GradientOrigin = GridLengthAnimationHelper.Blend(from.GradientOrigin, to.GradientOrigin, progress),
				RadiusX = GridLengthAnimationHelper.Blend(from.RadiusX, to.RadiusX, progress),
				RadiusY = GridLengthAnimationHelper.Blend(from.RadiusY, to.RadiusY, progress),
				Opacity = GridLengthAnimationHelper.Blend(from.Opacity, to.Opacity, progress)
			};
		}
	}
}
