/*
 * Adds a separate arrow part to the hover button; clicks on the arrow flip IsDropdownOpen.
 * Alongside this it stores dropdown content, arrow padding, normal and hover brushes for the
 * arrow, and a flag for enabling the dropdown. OnApplyTemplate finds the arrow button in the
 * applied template and subscribes its Click to the toggle, so the open state only follows the
 * arrow after a template has been applied. The remaining properties are stored as dependency
 * properties and are not read by this class.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls
{
    using System.Windows.Media;

    /// <summary>
    /// Declares the named part that OnApplyTemplate looks up; a template for this control has to
    /// supply a HoverButton under this exact name.
    /// </summary>
    [TemplatePart(Name = "PART_ArrowButton", Type = typeof(HoverButton))]
    public class SplitButton : HoverButton
    {
        /// <summary>
        /// Its own factory, typed for SplitButton. It is declared before the property fields so it
        /// is already assigned when their static initializers run in textual order.
        /// </summary>
        protected static readonly DependencyPropertyFactory<SplitButton>
            Factory = new DependencyPropertyFactory<SplitButton>();

        public static readonly DependencyProperty DropDownContentProperty =
            Factory.CreateProperty(c => c.DropDownContent);

        public static readonly DependencyProperty ArrowPaddingProperty =
            Factory.CreateProperty(c => c.ArrowPadding);

        public static readonly DependencyProperty ArrowForegroundProperty =
            Factory.CreateProperty(c => c.ArrowForeground);

        public static readonly DependencyProperty ArrowBackgroundProperty =
            Factory.CreateProperty(c => c.ArrowBackground);

        public static readonly DependencyProperty ArrowHoverForegroundProperty =
            Factory.CreateProperty(c => c.ArrowHoverForeground);

        public static readonly DependencyProperty ArrowHoverBackgroundProperty =
            Factory.CreateProperty(c => c.ArrowHoverBackground);

        public static readonly DependencyProperty IsDropdownOpenProperty =
            Factory.CreateProperty(c => c.IsDropdownOpen);

        /// <summary>
        /// Created with true, the only property here given a value at creation; the arrow click
        /// handler does not read it.
        /// </summary>
        public static readonly DependencyProperty DropdownEnabledProperty =
            Factory.CreateProperty(c => c.DropdownEnabled, true);

        static SplitButton()
        {
            // Makes style lookup use SplitButton as the key, so the HoverButton style is not
            // applied in its place.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitButton),
                new FrameworkPropertyMetadata(typeof(SplitButton)));
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public Thickness ArrowPadding
        {
            get => (Thickness)GetValue(ArrowPaddingProperty);
            set => SetValue(ArrowPaddingProperty, value);
        }

        public Brush ArrowForeground
        {
            get => (Brush)GetValue(ArrowForegroundProperty);
            set => SetValue(ArrowForegroundProperty, value);
        }

        public Brush ArrowBackground
        {
            get => (Brush)GetValue(ArrowBackgroundProperty);
            set => SetValue(ArrowBackgroundProperty, value);
        }

        public Brush ArrowHoverForeground
        {
            get => (Brush)GetValue(ArrowHoverForegroundProperty);
            set => SetValue(ArrowHoverForegroundProperty, value);
        }

        public Brush ArrowHoverBackground
        {
            get => (Brush)GetValue(ArrowHoverBackgroundProperty);
            set => SetValue(ArrowHoverBackgroundProperty, value);
        }

        public bool IsDropdownOpen
        {
            get => (bool)GetValue(IsDropdownOpenProperty);
            set => SetValue(IsDropdownOpenProperty, value);
        }

        public bool DropdownEnabled
        {
            get => (bool)GetValue(DropdownEnabledProperty);
            set => SetValue(DropdownEnabledProperty, value);
        }

        /// <summary>
        /// Assigned in OnApplyTemplate; until a template has been applied it holds no button.
        /// </summary>
        protected HoverButton ArrowButton { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ArrowButton = GetTemplateChild<HoverButton>("PART_ArrowButton", false);
            // Each template application subscribes the handler on the arrow button from that
            // template.
            ArrowButton.Click += ArrowButtonOnClick;
        }

        private void ArrowButtonOnClick(object sender, RoutedEventArgs e)
        {
            // Flips the flag on every arrow click: a closed dropdown becomes open and an open one
            // becomes closed.
            IsDropdownOpen = !IsDropdownOpen;
        }
    }
}
