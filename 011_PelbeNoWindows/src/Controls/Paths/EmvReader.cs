/*
 * EmvReader adds no members to PathControl and looks up its default style by its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class EmvReader : PathControl
{
	static EmvReader()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(EmvReader), new FrameworkPropertyMetadata(typeof(EmvReader)));
	}
}
