/*
 * CreditDebitCard adds nothing to PathControl and looks up its default style by its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CreditDebitCard : PathControl
{
	static CreditDebitCard()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CreditDebitCard), new FrameworkPropertyMetadata(typeof(CreditDebitCard)));
	}
}
