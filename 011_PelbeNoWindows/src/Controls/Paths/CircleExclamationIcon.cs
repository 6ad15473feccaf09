/*
 * CircleExclamationIcon is a PathControl with no added members, whose default style is keyed to
 * its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CircleExclamationIcon : PathControl
{
	static CircleExclamationIcon()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleExclamationIcon), new FrameworkPropertyMetadata(typeof(CircleExclamationIcon)));
	}
}
