/*
 * Extends the framework's ScrollViewer with a margin for each scrollbar, a flag for hiding scroll
 * arrows and a thumb style, all stored as dependency properties. It points its default style key
 * at its own type and replaces the base left-button handling with an empty override.
 */
namespace PelbeNo.Windows.Controls
{
    using System.Windows;
    using System.Windows.Input;

    public class ScrollPanel : System.Windows.Controls.ScrollViewer
    {
        /// <summary>
        /// Declared above the property fields because static field initializers run in textual
        /// order. If it were moved below them, Factory would still be null when CreateProperty is
        /// called.
        /// </summary>
        protected static readonly DependencyPropertyFactory<ScrollPanel> Factory = new DependencyPropertyFactory<ScrollPanel>();

        static ScrollPanel()
        {
            // Points the default style lookup at ScrollPanel, so a theme style keyed on this type
            // is applied instead of the plain ScrollViewer one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollPanel), new FrameworkPropertyMetadata(typeof(ScrollPanel)));
        }

        public static readonly DependencyProperty VerticalScrollBarMarginProperty =
            Factory.CreateProperty(c => c.VerticalScrollBarMargin);

        public static readonly DependencyProperty HorizontalScrollBarMarginProperty =
            Factory.CreateProperty(c => c.HorizontalScrollBarMargin);

        public static readonly DependencyProperty HideScrollArrowsProperty = Factory.CreateProperty(c => c.HideScrollArrows);

        public static readonly DependencyProperty ThumbStyleProperty = Factory.CreateProperty(c => c.ThumbStyle);

        public Thickness VerticalScrollBarMargin
        {
            get => (Thickness)GetValue(VerticalScrollBarMarginProperty);
            set => SetValue(VerticalScrollBarMarginProperty, value);
        }

        public Thickness HorizontalScrollBarMargin
        {
            get => (Thickness)GetValue(HorizontalScrollBarMarginProperty);
            set => SetValue(HorizontalScrollBarMarginProperty, value);
        }

        public bool HideScrollArrows
        {
            get => (bool)GetValue(HideScrollArrowsProperty);
            set => SetValue(HideScrollArrowsProperty, value);
        }

        public Style ThumbStyle
        {
            get => (Style)GetValue(ThumbStyleProperty);
            set => SetValue(ThumbStyleProperty, value);
        }

        /// <summary>
        /// Empty override, so the base ScrollViewer handling of a left press is not run. In WPF
        /// that handling takes keyboard focus and marks the event handled.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) { }
    }
}
