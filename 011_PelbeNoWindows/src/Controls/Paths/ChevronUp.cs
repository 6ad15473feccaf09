/*
 * ChevronUp is a PathControl with no members, styled by a key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class ChevronUp : PathControl
{
	static ChevronUp()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(ChevronUp), new FrameworkPropertyMetadata(typeof(ChevronUp)));
	}
}
