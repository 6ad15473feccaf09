using System.Windows;
using System.Windows.Controls.Primitives;

namespace PelbeNo.Windows.Controls;

public class CustomScrollBar : ScrollBar
{
    protected static readonly DependencyPropertyFactory<CustomScrollBar> Factory = new();
    /// <summary>
    /// Exposed as a dependency property so the control template can bind the thumb's style to it.
    /// </summary>
    public static readonly DependencyProperty ThumbStyleProperty =
        Factory.CreateProperty(c => c.ThumbStyle);

    /// <summary>
    /// Gets or sets the thumb style.
    /// </summary>
    /// <value>The thumb style.</value>
    public Style ThumbStyle
    {
        get => (Style)GetValue(ThumbStyleProperty);
        set => SetValue(ThumbStyleProperty, value);
    }

    /// <summary>
    /// Initializes the <see cref="CustomScrollBar"/> class.
    /// </summary>
    static CustomScrollBar()
    {
        // Without this override the control would keep using the ScrollBar default style, so a
        // theme style keyed on CustomScrollBar would never be picked up and ThumbStyle would have
        // no template to reach.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomScrollBar),
            new FrameworkPropertyMetadata(typeof(CustomScrollBar)));
    }
}
