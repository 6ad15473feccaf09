/*
 * CircleEletricBoltIcon is a PathControl with no added members, whose default style is keyed to
 * its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CircleEletricBoltIcon : PathControl
{
	static CircleEletricBoltIcon()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleEletricBoltIcon), new FrameworkPropertyMetadata(typeof(CircleEletricBoltIcon)));
	}
}
