/*
 * ChangeLogPath adds no members to PathControl; WPF finds its look through a style keyed to
 * ChangeLogPath.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class ChangeLogPath : PathControl
{
	static ChangeLogPath()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(ChangeLogPath), new FrameworkPropertyMetadata(typeof(ChangeLogPath)));
	}
}
