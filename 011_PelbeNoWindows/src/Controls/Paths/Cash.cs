/*
 * Cash adds nothing to PathControl and is styled by a key of its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Cash : PathControl
{
	static Cash()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Cash), new FrameworkPropertyMetadata(typeof(Cash)));
	}
}
