/*
 * CreditCard is a PathControl with no members, styled by a key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CreditCard : PathControl
{
	static CreditCard()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CreditCard), new FrameworkPropertyMetadata(typeof(CreditCard)));
	}
}
