/*
 * GiftCard adds nothing to PathControl and takes its look from a style keyed to GiftCard.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class GiftCard : PathControl
{
	static GiftCard()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(GiftCard), new FrameworkPropertyMetadata(typeof(GiftCard)));
	}
}
