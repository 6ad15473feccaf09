/*
 * Flashlight is a PathControl styled by a key of its own type; it holds a property factory for
 * Flashlight but registers no properties with it here.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Flashlight : PathControl
{
	protected static readonly DependencyPropertyFactory<Flashlight> Factory = new();

	static Flashlight()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Flashlight), new FrameworkPropertyMetadata(typeof(Flashlight)));
	}
}
