/*
 * FolderDown adds no members and takes its appearance from a style keyed to FolderDown.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class FolderDown : PathControl
{
	static FolderDown()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(FolderDown), new FrameworkPropertyMetadata(typeof(FolderDown)));
	}
}
