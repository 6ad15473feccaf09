/*
 * Bullseye adds nothing to PathControl and looks up a default style keyed to its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Bullseye : PathControl
{
	static Bullseye()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Bullseye), new FrameworkPropertyMetadata(typeof(Bullseye)));
	}
}
