/*
 * CO2RefillStation is a PathControl with no members of its own, styled by a key matching its own
 * type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CO2RefillStation : PathControl
{
	static CO2RefillStation()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CO2RefillStation), new FrameworkPropertyMetadata(typeof(CO2RefillStation)));
	}
}
