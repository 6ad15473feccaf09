/*
 * Cloud adds nothing to PathControl and is styled by a key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Cloud : PathControl
{
	static Cloud()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Cloud), new FrameworkPropertyMetadata(typeof(Cloud)));
	}
}
