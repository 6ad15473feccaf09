/*
 * A modal-style dialog showing a caption, a set of options and up to four buttons chosen by a
 * flags value. The constructor stores caption, buttons and options; once the template is applied,
 * OnApplyTemplate looks up the four named buttons, wires their events and sets their visibility
 * and focus from Buttons. A click records the matching Result and closes the window, so callers
 * read Result after the dialog closes. On load the window centres itself over the application's
 * main window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Services;

namespace PelbeNo.Windows.Controls
{
    public class OptionedMessageBox : StyledWindow<OptionedMessageBox>
    {
        public static readonly DependencyProperty OptionsProperty = Factory.CreateProperty(c => c.Options);
        /// <summary>
        /// Changing Caption re-runs UpdateTitle, keeping the window Title equal to the caption.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = Factory.CreateProperty(c => c.Caption, c => c.UpdateTitle());
        public static readonly DependencyProperty OKTextProperty = Factory.CreateProperty(c => c.OKText, DefaultOKText);
        public static readonly DependencyProperty CancelTextProperty = Factory.CreateProperty(c => c.CancelText, DefaultCancelText);
        public static readonly DependencyProperty YesTextProperty = Factory.CreateProperty(c => c.YesText, DefaultYesText);
        public static readonly DependencyProperty NoTextProperty = Factory.CreateProperty(c => c.NoText, DefaultNoText);
        /// <summary>
        /// Buttons defaults to OK, and each later change re-runs UpdateButtonVisibility so the
        /// shown buttons follow the flags.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = Factory.CreateProperty(c => c.Buttons, CustomMessageBoxButtons.OK, c => c.UpdateButtonVisibility());
        public static readonly DependencyProperty ResultProperty = Factory.CreateProperty(c => c.Result);

        protected Button OkButton { get; set; }
        protected Button CancelButton { get; set; }
        protected Button YesButton { get; set; }
        protected Button NoButton { get; set; }

        private const string DefaultOKText = "OK";
        private const string DefaultCancelText = "Cancel";
        private const string DefaultYesText = "Yes";
        private const string DefaultNoText = "No";

        /// <summary>
        /// When Buttons is set here the template has not been applied, so UpdateButtonVisibility
        /// returns early because the button properties are still null; OnApplyTemplate repeats the
        /// update once the buttons exist.
        /// </summary>
        public OptionedMessageBox(string caption, IEnumerable<IMessageBoxOption> options, CustomMessageBoxButtons buttons)
        {
            Caption = caption;
            Buttons = buttons;
            Options = options;

            this.Loaded += OptionedMessageBox_Loaded;
        }

        private void OptionedMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            Window mainWindow = Application.Current.MainWindow;

            // Uses the dialog's ActualWidth and ActualHeight, which are only known after layout,
            // hence the Loaded handler; e.g. main Left 100, Width 800, dialog ActualWidth 300
            // gives Left = 100 + (800 - 300) / 2 = 350.
            this.Left = mainWindow.Left + (mainWindow.Width - this.ActualWidth) / 2;
            this.Top = mainWindow.Top + (mainWindow.Height - this.ActualHeight) / 2;
        }

        #region Properties

        public IEnumerable<IMessageBoxOption> Options
        {
            get => (IEnumerable<IMessageBoxOption>) GetValue(OptionsProperty);
            set => SetValue(OptionsProperty, value);
        }

        public string Caption
        {
            get => (string) GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public string OKText
        {
            get => (string) GetValue(OKTextProperty);
            set => SetValue(OKTextProperty, value);
        }

        public string CancelText
        {
            get => (string) GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }

        public string YesText
        {
            get => (string) GetValue(YesTextProperty);
            set => SetValue(YesTextProperty, value);
        }

        public string NoText
        {
            get => (string) GetValue(NoTextProperty);
            set => SetValue(NoTextProperty, value);
        }

        public CustomMessageBoxButtons Buttons
        {
            get => (CustomMessageBoxButtons) GetValue(ButtonsProperty);
            set => SetValue(ButtonsProperty, value);
        }

        public CustomMessageBoxResult Result
        {
            get => (CustomMessageBoxResult) GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        #endregion

        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // The template must contain buttons named OkButton, CancelButton, YesButton and
            // NoButton.
            OkButton = this.GetTemplateChild<Button>("OkButton");
            HookupButtonEvents(OkButton);
            CancelButton = this.GetTemplateChild<Button>("CancelButton");
            HookupButtonEvents(CancelButton);
            YesButton = this.GetTemplateChild<Button>("YesButton");
            HookupButtonEvents(YesButton);
            NoButton = this.GetTemplateChild<Button>("NoButton");
            HookupButtonEvents(NoButton);
            UpdateButtonVisibility();
        }

        private void HookupButtonEvents(Button button)
        {
            button.Click += ButtonClick;
            // Any button appearing or disappearing re-runs the focus choice, so focus lands on a
            // button that is visible.
            button.IsVisibleChanged += (sender, args) => UpdateButtonFocus();
        }

        /// <summary>
        /// Result is set only by these clicks; closing the window any other way leaves Result at
        /// whatever value it already held.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == OkButton) Result = CustomMessageBoxResult.OK;
            else if (sender == CancelButton) Result = CustomMessageBoxResult.Cancel;
            else if (sender == YesButton) Result = CustomMessageBoxResult.Yes;
            else if (sender == NoButton) Result = CustomMessageBoxResult.No;

            Close();
        }

        private void UpdateButtonVisibility()
        {
            // All four buttons must exist before visibility can be applied; this skips calls made
            // before OnApplyTemplate.
            if (OkButton == null || CancelButton == null || YesButton == null || NoButton == null) return;

            // Each button is tested against its own flag bit; e.g. Buttons = Yes | No makes only
            // the Yes and No tests true, and ToVisibility turns each result into a Visibility.
            OkButton.Visibility = ((Buttons & CustomMessageBoxButtons.OK) > 0).ToVisibility();
            CancelButton.Visibility = ((Buttons & CustomMessageBoxButtons.Cancel) > 0).ToVisibility();
            YesButton.Visibility = ((Buttons & CustomMessageBoxButtons.Yes) > 0).ToVisibility();
            NoButton.Visibility = ((Buttons & CustomMessageBoxButtons.No) > 0).ToVisibility();

            UpdateButtonFocus();
        }

        private void UpdateButtonFocus()
        {
            // Only OK and Yes ever take initial focus, so only those two need to exist here.
            if (OkButton == null || YesButton == null) return;

            // OK is preferred over Yes when both flags are set; if neither is set, focus is left
            // unchanged, so Cancel and No never get it from this method.
            if ((Buttons & CustomMessageBoxButtons.OK) > 0)
            {
                OkButton.Focus();
            }
            else if ((Buttons & CustomMessageBoxButtons.Yes) > 0)
            {
                YesButton.Focus();
            }
        }

        private void UpdateTitle()
        {
            Title = Caption;
        }
    }
}
