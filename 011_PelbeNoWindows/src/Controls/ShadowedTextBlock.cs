/*
 * Templated control that holds text-display settings as dependency properties: the text, a shadow
 * brush, wrapping and alignment. The class has no logic of its own, so how the text and its shadow
 * are drawn depends on the control's template.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    public class ShadowedTextBlock : StyledControl<ShadowedTextBlock>
    {
        public static readonly DependencyProperty TextProperty = Factory.CreateProperty<string>(c => c.Text);
        /// <summary>
        /// ShadowBrush defaults to white. Text, TextWrapping and TextAlignment are given no
        /// explicit default here.
        /// </summary>
        public static readonly DependencyProperty ShadowBrushProperty = Factory.CreateProperty<Brush>(c => c.ShadowBrush, Brushes.White);
        public static readonly DependencyProperty TextWrappingProperty = Factory.CreateProperty<TextWrapping>(c => c.TextWrapping);
        public static readonly DependencyProperty TextAlignmentProperty = Factory.CreateProperty<TextAlignment>(c => c.TextAlignment);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Brush ShadowBrush
        {
            get => (Brush)GetValue(ShadowBrushProperty);
            set => SetValue(ShadowBrushProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping)GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }
    }
}
