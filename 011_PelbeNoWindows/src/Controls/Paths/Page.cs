/*
 * A page graphic with two independent bool flags, ShowLeftRightArrows and ShowUpDownArrows, each
 * registered through the class's own Factory. Each flag is exposed by a wrapper over GetValue and
 * SetValue. Nothing in the class links or reads the two flags; they only hold values for bindings.
 * The static constructor makes WPF look up the default style keyed to Page.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Page : PathControl
    {
        protected static readonly DependencyPropertyFactory<Page> Factory = new DependencyPropertyFactory<Page>();

        public static readonly DependencyProperty ShowLeftRightArrowsProperty = Factory.CreateProperty<bool>(c => c.ShowLeftRightArrows, false);
        public static readonly DependencyProperty ShowUpDownArrowsProperty = Factory.CreateProperty<bool>(c => c.ShowUpDownArrows, false);

        public bool ShowLeftRightArrows
        {
            get => (bool)GetValue(ShowLeftRightArrowsProperty);
            set => SetValue(ShowLeftRightArrowsProperty, value);
        }

        public bool ShowUpDownArrows
        {
            get => (bool)GetValue(ShowUpDownArrowsProperty);
            set => SetValue(ShowUpDownArrowsProperty, value);
        }

        static Page()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Page), new FrameworkPropertyMetadata(typeof(Page)));
        }
    }
}
