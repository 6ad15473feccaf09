/*
 * CashDrawer is a PathControl with no members, styled through a default key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CashDrawer : PathControl
{
	static CashDrawer()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CashDrawer), new FrameworkPropertyMetadata(typeof(CashDrawer)));
	}
}
