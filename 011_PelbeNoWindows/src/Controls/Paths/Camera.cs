/*
 * Camera is a PathControl without extra members whose default style key is its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Camera : PathControl
{
	static Camera()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Camera), new FrameworkPropertyMetadata(typeof(Camera)));
	}
}
