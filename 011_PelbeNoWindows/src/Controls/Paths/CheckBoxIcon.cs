/*
 * CheckBoxIcon is a PathControl with no members, drawn by whatever style is keyed to CheckBoxIcon.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CheckBoxIcon : PathControl
{
	static CheckBoxIcon()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBoxIcon), new FrameworkPropertyMetadata(typeof(CheckBoxIcon)));
	}
}
