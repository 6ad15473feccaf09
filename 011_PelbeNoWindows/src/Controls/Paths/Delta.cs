/*
 * Delta adds no members and takes its look from a style keyed to Delta.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Delta : PathControl
{
	static Delta()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Delta), new FrameworkPropertyMetadata(typeof(Delta)));
	}
}
