/*
 * CircleX adds no members and looks up its default style by its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CircleX : PathControl
{
	static CircleX()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleX), new FrameworkPropertyMetadata(typeof(CircleX)));
	}
}
