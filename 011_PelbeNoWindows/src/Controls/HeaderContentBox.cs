/*
 * A WPF content control with a header that can be switched into an inline editing state. Header
 * text, styling and two flags are dependency properties created through Factory. Changing
 * CanEditHeader or IsInEditMode runs UpdateEditMode, which turns edit mode off whenever editing is
 * not allowed and shows or collapses the edit button to match. OnApplyTemplate looks up three
 * named template parts and wires their events. Clicking the edit button or releasing the left
 * mouse button on the header enters edit mode. Pressing Return or moving focus out of the text box
 * leaves it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Content box with a header and an optional edit mode triggered by an edit button or a click on the header.
    /// </summary>
    [TemplatePart(Name = "EditButton", Type = typeof(Button))]
    [TemplatePart(Name = "EditTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "HeaderTextBlock", Type = typeof(UIElement))]
    public class HeaderContentBox : StyledContentControl<HeaderContentBox>
    {
        public static readonly DependencyProperty HeaderProperty = Factory
            .CreateProperty<string>(c => c.Header);

        public static readonly DependencyProperty HeaderEditStringProperty = Factory
            .CreateProperty<string>(c => c.HeaderEditString);

        public static readonly DependencyProperty HeaderFontSizeProperty = Factory
            .CreateProperty<double>(c => c.HeaderFontSize, 18.0);

        public static readonly DependencyProperty HeaderFontFamilyProperty = Factory
            .CreateProperty<FontFamily>(c => c.HeaderFontFamily);

        public static readonly DependencyProperty HeaderMarginProperty = Factory
            .CreateProperty<Thickness>(c => c.HeaderMargin);

        public static readonly DependencyProperty HeaderVisibilityProperty = Factory
            .CreateProperty<Visibility>(c => c.HeaderVisibility);

        /// <summary>
        /// Defaults to false, so edit mode cannot stay on until this is enabled, and the edit
        /// button is collapsed once the template has been applied.
        /// </summary>
        public static readonly DependencyProperty CanEditHeaderProperty = Factory
            .CreateProperty<bool>(c => c.CanEditHeader, false, c => c.UpdateEditMode());

        /// <summary>
        /// The callback keeps this flag consistent with CanEditHeader. For example, setting it to
        /// true while CanEditHeader is false runs UpdateEditMode, which writes false straight back.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty = Factory
            .CreateProperty<bool>(c => c.IsInEditMode, false, c => c.UpdateEditMode());

        public static readonly DependencyProperty HeaderFontWeightProperty = Factory
            .CreateProperty<FontWeight>(c => c.HeaderFontWeight, FontWeights.Bold);

        public static readonly DependencyProperty HeaderForegroundProperty = Factory
            .CreateProperty<Brush>(c => c.HeaderForeground);

        public static readonly DependencyProperty CornerRadiusProperty = Factory
            .CreateProperty<CornerRadius>(c => c.CornerRadius);

        public static readonly DependencyProperty ContentBackgroundProperty = Factory
            .CreateProperty<Brush>(c => c.ContentBackground);

        public static readonly DependencyProperty ContentBackgroundOpacityProperty = Factory
            .CreateProperty<double>(c => c.ContentBackgroundOpacity, 1.0);

        public static readonly DependencyProperty HeaderContentProperty = Factory
            .CreateProperty<object>(c => c.HeaderContent);

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string HeaderEditString
        {
            get => (string)GetValue(HeaderEditStringProperty);
            set => SetValue(HeaderEditStringProperty, value);
        }

        public double HeaderFontSize
        {
            get => (double)GetValue(HeaderFontSizeProperty);
            set => SetValue(HeaderFontSizeProperty, value);
        }

        public FontFamily HeaderFontFamily
        {
            get => (FontFamily)GetValue(HeaderFontFamilyProperty);
            set => SetValue(HeaderFontFamilyProperty, value);
        }

        public Thickness HeaderMargin
        {
            get => (Thickness)GetValue(HeaderMarginProperty);
            set => SetValue(HeaderMarginProperty, value);
        }

        public Visibility HeaderVisibility
        {
            get => (Visibility)GetValue(HeaderVisibilityProperty);
            set => SetValue(HeaderVisibilityProperty, value);
        }

        public bool CanEditHeader
        {
            get => (bool)GetValue(CanEditHeaderProperty);
            set => SetValue(CanEditHeaderProperty, value);
        }

        public bool IsInEditMode
        {
            get => (bool)GetValue(IsInEditModeProperty);
            set => SetValue(IsInEditModeProperty, value);
        }

        public FontWeight HeaderFontWeight
        {
            get => (FontWeight)GetValue(HeaderFontWeightProperty);
            set => SetValue(HeaderFontWeightProperty, value);
        }

        public Brush HeaderForeground
        {
            get => (Brush)GetValue(HeaderForegroundProperty);
            set => SetValue(HeaderForegroundProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Brush ContentBackground
        {
            get => (Brush)GetValue(ContentBackgroundProperty);
            set => SetValue(ContentBackgroundProperty, value);
        }

        public double ContentBackgroundOpacity
        {
            get => (double)GetValue(ContentBackgroundOpacityProperty);
            set => SetValue(ContentBackgroundOpacityProperty, value);
        }

        public object HeaderContent
        {
            get => GetValue(HeaderContentProperty);
            set => SetValue(HeaderContentProperty, value);
        }

        /// <summary>
        /// Template parts found in OnApplyTemplate; they stay null until the template has been
        /// applied.
        /// </summary>
        protected Button EditButton { get; set; }
        protected TextBox EditTextBox { get; set; }
        protected UIElement HeaderTextBlock { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            EditButton = GetTemplateChild<Button>("EditButton");
            EditTextBox = GetTemplateChild<TextBox>("EditTextBox");
            HeaderTextBlock = GetTemplateChild<UIElement>("HeaderTextBlock");

            // Both the button click and a left-button release on the header set IsInEditMode to
            // true. That setter passes through UpdateEditMode, so neither takes effect when
            // CanEditHeader is false.
            EditButton.Click += (sender, args) => { IsInEditMode = true; };
            // The focus request runs on every visibility change of the text box, but only while
            // this control's own IsVisible is true. This lets the user type straight away once the
            // text box appears.
            EditTextBox.IsVisibleChanged += (sender, args) => { if (IsVisible) EditTextBox.Focus(); };
            EditTextBox.KeyDown += EditTextBoxKeyDown;
            // Losing focus is also how editing ends after Return, because EditTextBoxKeyDown moves
            // focus to the edit button.
            EditTextBox.LostFocus += (sender, args) => { IsInEditMode = false; };
            HeaderTextBlock.MouseLeftButtonUp += (sender, args) => { IsInEditMode = true; };

            // Property callbacks may have run before the template existed, while EditButton was
            // still null. This applies the current CanEditHeader to the button that was just
            // found.
            UpdateEditButtonVisibility();
        }

        private void UpdateEditMode()
        {
            // Edit mode survives only if editing is allowed: true & false gives false. Enabling
            // CanEditHeader never turns edit mode on by itself, because false & true stays false.
            IsInEditMode &= CanEditHeader;
            UpdateEditButtonVisibility();
        }

        private void UpdateEditButtonVisibility()
        {
            // The null check covers property changes that happen before OnApplyTemplate has found
            // the button.
            if (EditButton != null)
                EditButton.Visibility = CanEditHeader ? Visibility.Visible : Visibility.Collapsed;
        }

        private void EditTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Return finishes editing. Marking the event handled stops the key from being
            // processed further. Focusing the edit button moves focus out of the text box, which
            // raises LostFocus and sets IsInEditMode to false a second time, with no further
            // effect.
            if (e.Key == Key.Return)
            {
                IsInEditMode = false;
                e.Handled = true;
                EditButton.Focus();
            }
        }
    }
}
