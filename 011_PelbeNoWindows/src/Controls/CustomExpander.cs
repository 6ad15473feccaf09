/*
 * Extends the WPF Expander with a background that switches between an expanded brush and an
 * optional collapsed brush. Both brush properties hand UpdateExpanderBackground to the property
 * factory, and OnExpanded and OnCollapsed call it directly. That method writes the chosen brush
 * into ExpanderBackgroundCalculated. ExpanderForeground is a plain brush with no logic attached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace PelbeNo.Windows.Controls
{
    public class CustomExpander : Expander
    {
        /// <summary>
        /// Shared by every instance; each CreateProperty call below gets a lambda that selects the
        /// CLR wrapper property it is registered for.
        /// </summary>
        protected static readonly DependencyPropertyFactory<CustomExpander> Factory =
            new DependencyPropertyFactory<CustomExpander>();

        /// <summary>
        /// Both background inputs pass UpdateExpanderBackground, so whenever the factory runs it,
        /// the calculated brush follows the new value without waiting for an expand or collapse.
        /// </summary>
        public static readonly DependencyProperty ExpanderBackgroundProperty =
            Factory.CreateProperty(c => c.ExpanderBackground,
                expander => expander.UpdateExpanderBackground()
                );
        public static readonly DependencyProperty ExpanderBackgroundCollapsedProperty =
            Factory.CreateProperty(c => c.ExpanderBackgroundCollapsed,
                expander => expander.UpdateExpanderBackground()
                );

        /// <summary>
        /// No update hook here; the value comes from UpdateExpanderBackground, so anything set on
        /// it directly lasts only until that method next runs.
        /// </summary>
        public static readonly DependencyProperty ExpanderBackgroundCalculatedProperty =
            Factory.CreateProperty(c => c.ExpanderBackgroundCalculated);

        public static readonly DependencyProperty ExpanderForegroundProperty =
            Factory.CreateProperty(c => c.ExpanderForeground);


        static CustomExpander()
        {
            // Redirects the default style lookup to CustomExpander, so WPF applies a style keyed
            // to this type instead of the stock Expander style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomExpander),
                new FrameworkPropertyMetadata(typeof(CustomExpander)));
        }

        // The background of the expander in its IsExpanded state
        public Brush ExpanderBackground
        {
            get { return (Brush)GetValue(ExpanderBackgroundProperty); }
            set { SetValue(ExpanderBackgroundProperty, value); }
        }
        // The background of the expander in its collapsed state
        // If null it picks ExpanderBackground instead
        public Brush ExpanderBackgroundCollapsed
        {
            get { return (Brush)GetValue(ExpanderBackgroundCollapsedProperty); }
            set { SetValue(ExpanderBackgroundCollapsedProperty, value); }
        }
        // Based on IsExpanded picks ExpanderBackground or ExpanderBackgroundCollapsed
        public Brush ExpanderBackgroundCalculated
        {
            get { return (Brush)GetValue(ExpanderBackgroundCalculatedProperty); }
            set { SetValue(ExpanderBackgroundCalculatedProperty, value); }
        }
        public Brush ExpanderForeground
        {
            get { return (Brush)GetValue(ExpanderForegroundProperty); }
            set { SetValue(ExpanderForegroundProperty, value); }
        }

        protected override void OnExpanded()
        {
            // The base call runs first so the Expanded event is raised as in Expander; IsExpanded
            // is already true by now, so the recompute picks ExpanderBackground.
            base.OnExpanded();
            UpdateExpanderBackground();
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            UpdateExpanderBackground();

        }

        private void UpdateExpanderBackground()
        {
            // IsExpanded is tested first, so while expanded the collapsed brush is never read;
            // when collapsed, a null ExpanderBackgroundCollapsed falls back to ExpanderBackground.
            ExpanderBackgroundCalculated = IsExpanded || ExpanderBackgroundCollapsed == null
                ? ExpanderBackground : ExpanderBackgroundCollapsed;
        }
    }
}
