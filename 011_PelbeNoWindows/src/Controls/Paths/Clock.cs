/*
 * Clock is a PathControl that adds a HandsFill brush, black unless it is set, for the style keyed
 * to its type to use.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class Clock : PathControl
{
	/// <summary>
	/// This factory has to come before HandsFillProperty, because that property's initializer calls
	/// it.
	/// </summary>
	protected static readonly DependencyPropertyFactory<Clock> Factory = new();
	public static readonly DependencyProperty HandsFillProperty = Factory.CreateProperty(c => c.HandsFill, (Brush)Brushes.Black);

	static Clock()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Clock), new FrameworkPropertyMetadata(typeof(Clock)));
	}

	public Brush HandsFill
	{
		get => (Brush)GetValue(HandsFillProperty);
		set => SetValue(HandsFillProperty, value);
	}
}
