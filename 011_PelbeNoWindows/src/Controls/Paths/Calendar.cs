/*
 * Calendar adds no members; its appearance comes from a default style keyed to Calendar.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Calendar : PathControl
{
	static Calendar()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Calendar), new FrameworkPropertyMetadata(typeof(Calendar)));
	}
}
