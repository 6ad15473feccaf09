/*
 * DeleteArrow is a PathControl with no members, drawn by the style keyed to its type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class DeleteArrow : PathControl
{
	static DeleteArrow()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(DeleteArrow), new FrameworkPropertyMetadata(typeof(DeleteArrow)));
	}
}
