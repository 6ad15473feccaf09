/*
 * Disconnected is a PathControl with no added members, whose appearance comes from a style keyed
 * to its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Disconnected : PathControl
{
	static Disconnected()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Disconnected), new FrameworkPropertyMetadata(typeof(Disconnected)));
	}
}
