/*
 * ColorPalette adds no members to PathControl and is styled through a default key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class ColorPalette : PathControl
{
	static ColorPalette()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPalette), new FrameworkPropertyMetadata(typeof(ColorPalette)));
	}
}
