/*
 * FolderUpRight is a PathControl with no members of its own, styled through a default key of its
 * own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class FolderUpRight : PathControl
{
	static FolderUpRight()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(FolderUpRight), new FrameworkPropertyMetadata(typeof(FolderUpRight)));
	}
}
