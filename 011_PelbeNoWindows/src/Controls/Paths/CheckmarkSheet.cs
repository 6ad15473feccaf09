/*
 * CheckmarkSheet is a PathControl that adds one dependency property, CheckmarkVisibility, which
 * defaults to Visible and can be bound by the style keyed to its type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class CheckmarkSheet : PathControl
{
	/// <summary>
	/// Static field initializers run in the order they appear, so this factory must stay above the
	/// property it creates.
	/// </summary>
	protected static readonly DependencyPropertyFactory<CheckmarkSheet> Factory = new();
	public static readonly DependencyProperty CheckmarkVisibilityProperty = Factory.CreateProperty(c => c.CheckmarkVisibility, Visibility.Visible);

	static CheckmarkSheet()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckmarkSheet), new FrameworkPropertyMetadata(typeof(CheckmarkSheet)));
	}

	public Visibility CheckmarkVisibility
	{
		get => (Visibility)GetValue(CheckmarkVisibilityProperty);
		set => SetValue(CheckmarkVisibilityProperty, value);
	}
}
