/*
 * CloudRefresh is a PathControl with no added members that takes its look from a style keyed to
 * CloudRefresh.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CloudRefresh : PathControl
{
	static CloudRefresh()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CloudRefresh), new FrameworkPropertyMetadata(typeof(CloudRefresh)));
	}
}
