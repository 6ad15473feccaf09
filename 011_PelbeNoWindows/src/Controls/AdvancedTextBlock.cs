/*
 * Styled control that holds text, a Thickness used for letter spacing, and a flag that reports
 * whether any spacing is in use. Each time the template is applied, the flag is recomputed from
 * LetterSpacing.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    public class AdvancedTextBlock : StyledControl<AdvancedTextBlock>
    {
        public static readonly DependencyProperty LetterSpacingProperty = Factory
            .CreateProperty(c => c.LetterSpacing, new Thickness(0));
        public static readonly DependencyProperty HasLetterSpacingProperty = Factory
            .CreateProperty(c => c.HasLetterSpacing, false);
        public static readonly DependencyProperty TextProperty = Factory
            .CreateProperty(c => c.Text);

        protected TextBlock ChildTextBlock;

        public Thickness LetterSpacing
        {
            get { return (Thickness)GetValue(LetterSpacingProperty); }
            set { SetValue(LetterSpacingProperty, value); }
        }

        public bool HasLetterSpacing
        {
            get
            {
                // Returns true if the stored flag is set or any of the four sides is non-zero. For
                // example, spacing (0,0,1,0) gives true even when the flag is false, and a flag
                // stored as true keeps returning true after the spacing goes back to zero.
                return (bool)GetValue(HasLetterSpacingProperty) ||
                       LetterSpacing.Left != 0 ||
                       LetterSpacing.Right != 0 ||
                       LetterSpacing.Top != 0 ||
                       LetterSpacing.Bottom != 0;
            }
            set { SetValue(HasLetterSpacingProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HasLetterSpacing = LetterSpacing.Left != 0 ||
                               LetterSpacing.Right != 0 ||
                               LetterSpacing.Top != 0 ||
                               LetterSpacing.Bottom != 0;
        }
    }
}
