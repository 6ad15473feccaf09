/*
 * DiscountIcon adds nothing to PathControl and is styled by a default key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class DiscountIcon : PathControl
{
	static DiscountIcon()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(DiscountIcon), new FrameworkPropertyMetadata(typeof(DiscountIcon)));
	}
}
