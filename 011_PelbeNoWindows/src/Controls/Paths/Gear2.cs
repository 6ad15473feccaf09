/*
 * Gear2 is a PathControl styled by a key of its own type, holding a factory for Gear2 through
 * which no properties are registered here.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Gear2 : PathControl
{
	protected static readonly DependencyPropertyFactory<Gear2> Factory = new();

	static Gear2()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Gear2), new FrameworkPropertyMetadata(typeof(Gear2)));
	}
}
