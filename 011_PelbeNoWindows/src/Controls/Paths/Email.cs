/*
 * Email is a PathControl with no members, styled by a key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Email : PathControl
{
	static Email()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Email), new FrameworkPropertyMetadata(typeof(Email)));
	}
}
