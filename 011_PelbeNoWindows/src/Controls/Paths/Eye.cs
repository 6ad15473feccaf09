/*
 * Adds a SlashVisibility dependency property, defaulting to Hidden, to an icon control that is
 * registered as its own default style key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Eye : PathControl
{
    /// <summary>
    /// Typed to Eye so the selector lambdas below can name Eye's own properties.
    /// </summary>
    protected static readonly DependencyPropertyFactory<Eye> Factory = new DependencyPropertyFactory<Eye>();

    /// <summary>
    /// Hidden, unlike Collapsed, keeps the element's layout space while it is not drawn.
    /// </summary>
    public static readonly DependencyProperty SlashVisibilityProperty = Factory.CreateProperty((Eye c) => c.SlashVisibility, Visibility.Hidden);

    static Eye()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Eye), new FrameworkPropertyMetadata(typeof(Eye)));
    }

    public Visibility SlashVisibility
    {
        get
        {
            return (Visibility)GetValue(SlashVisibilityProperty);
        }
        set
        {
            SetValue(SlashVisibilityProperty, value);
        }
    }
}
