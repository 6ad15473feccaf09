/*
 * Switches a templated control between a display state and an edit state by showing and hiding a
 * text box from its template. Once OnApplyTemplate has wired the two parts, a click on the edit
 * button shows the text box if CanEdit is true, and the box takes keyboard focus as it becomes
 * visible. Losing focus hides it again. Pressing Return ends an edit by moving focus away, which
 * triggers that same hide. Text, EditText and the layout properties are only stored; nothing in
 * this class reads them.
 */
using PelbeNo.Windows.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    [TemplatePart(Name = "PART_EditButton", Type = typeof(HoverButton))]
    [TemplatePart(Name = "PART_EditTextBox", Type = typeof(TextBox))]
    public class ToggleEditTextBox : StyledControl<ToggleEditTextBox>
    {
        #region Properties

        public static readonly DependencyProperty TextProperty = Factory.CreateProperty(c => c.Text);
        public static readonly DependencyProperty EditTextProperty = Factory.CreateProperty(c => c.EditText);
        /// <summary>
        /// The d suffix makes the 15 by 15 pencil defaults double literals, matching the double
        /// properties.
        /// </summary>
        public static readonly DependencyProperty PencilHeightProperty = Factory.CreateProperty(c => c.PencilHeight, 15d);
        public static readonly DependencyProperty PencilWidthProperty = Factory.CreateProperty(c => c.PencilWidth, 15d);
        public static readonly DependencyProperty TextTrimmingProperty = Factory.CreateProperty(c => c.TextTrimming, TextTrimming.None);
        public static readonly DependencyProperty TextWrappingProperty = Factory.CreateProperty(c => c.TextWrapping, TextWrapping.NoWrap);
        public static readonly DependencyProperty TextAlignmentProperty = Factory.CreateProperty(c => c.TextAlignment, TextAlignment.Left);
        public static readonly DependencyProperty TextBoxStyleProperty = Factory.CreateProperty(c => c.TextBoxStyle);
        /// <summary>
        /// Checked only when the edit button is clicked, so setting it to false does not close an
        /// edit that is already open.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = Factory.CreateProperty(c => c.CanEdit, true);
        public static readonly DependencyProperty RemoveDisabledOpacityProperty = Factory.CreateProperty(c => c.RemoveDisabledOpacity, false);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string EditText
        {
            get { return (string)GetValue(EditTextProperty); }
            set { SetValue(EditTextProperty, value); }
        }

        public double PencilHeight
        {
            get { return (double)GetValue(PencilHeightProperty); }
            set { SetValue(PencilHeightProperty, value); }
        }

        public double PencilWidth
        {
            get { return (double)GetValue(PencilWidthProperty); }
            set { SetValue(PencilWidthProperty, value); }
        }

        public TextTrimming TextTrimming
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }

        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public Style TextBoxStyle
        {
            get { return (Style)GetValue(TextBoxStyleProperty); }
            set { SetValue(TextBoxStyleProperty, value); }
        }

        public bool CanEdit
        {
            get { return (bool)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }

        public bool RemoveDisabledOpacity
        {
            get { return (bool)GetValue(RemoveDisabledOpacityProperty); }
            set { SetValue(RemoveDisabledOpacityProperty, value); }
        }

        #endregion
       
        protected HoverButton EditButton { get; set; }
        protected TextBox EditTextBox { get; set; }

        /// <summary>
        /// Looks up both parts by the names in the TemplatePart attributes and attaches the
        /// handlers that make up the edit cycle. The handlers use EditButton and EditTextBox
        /// directly, so they rely on both lookups finding their part.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            EditButton = GetTemplateChild<HoverButton>("PART_EditButton");
            EditButton.Click += EditButtonOnClick;
            EditTextBox = GetTemplateChild<TextBox>("PART_EditTextBox");
            EditTextBox.LostFocus += EditTextBoxOnLostFocus;
            EditTextBox.KeyDown += EditTextBoxOnKeyDown;
            EditTextBox.IsVisibleChanged += EditTextBoxOnIsVisibleChanged;
        }

        /// <summary>
        /// Only Return ends an edit, and other keys reach the text box as usual. Focusing the
        /// button moves focus off the text box so its LostFocus handler hides it, and ClearFocus
        /// then leaves no element holding keyboard focus.
        /// </summary>
        private void EditTextBoxOnKeyDown(object sender, System.Windows.Input.KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.Key.Equals(Key.Return))
            {
                EditButton.Focus();
                Keyboard.ClearFocus();
            }
        }

        /// <summary>
        /// A further click while the box is already visible changes nothing; the box closes only
        /// through LostFocus.
        /// </summary>
        private void EditButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            if (CanEdit)
            {
                EditTextBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hidden keeps the box's place in layout, unlike Collapsed, and the resulting IsVisible
        /// change to false is ignored by the visibility handler.
        /// </summary>
        private void EditTextBoxOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            EditTextBox.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Acts only when the box becomes visible, as after an edit-button click, and gives it
        /// keyboard focus through UiThread.Invoke so that typing goes straight into it.
        /// </summary>
        private void EditTextBoxOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                UiThread.Invoke(() => Keyboard.Focus((TextBox)sender));
            }
        }
    }
}
