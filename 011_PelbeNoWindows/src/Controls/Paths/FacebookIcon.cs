/*
 * FacebookIcon is a PathControl with no added members that takes its look from a style keyed to
 * FacebookIcon.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class FacebookIcon : PathControl
{
	static FacebookIcon()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(FacebookIcon), new FrameworkPropertyMetadata(typeof(FacebookIcon)));
	}
}
