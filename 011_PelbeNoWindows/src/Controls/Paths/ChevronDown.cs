/*
 * ChevronDown adds nothing to PathControl and takes its look from a style keyed to its type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class ChevronDown : PathControl
{
	static ChevronDown()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(ChevronDown), new FrameworkPropertyMetadata(typeof(ChevronDown)));
	}
}
