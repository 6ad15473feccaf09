/*
 * Bullets is a PathControl with no members that takes its look from a style keyed to its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Bullets : PathControl
{
	static Bullets()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Bullets), new FrameworkPropertyMetadata(typeof(Bullets)));
	}
}
