/*
 * Modal message dialog built on StyledWindow. The static Show overloads create a window, set
 * Message, Caption, Buttons, Image and button texts as dependency properties, call ShowDialog, and
 * return Result once the dialog closes. These values are usually set before the template exists,
 * so the update methods return early while template parts are null, and OnApplyTemplate runs them
 * again once the named buttons and image are found. A button click writes its matching Result and
 * closes the window. When the set of visible buttons changes, focus goes to OK or else to Yes.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Passing itself as TView gives this dialog its own Factory and default style key from
    /// StyledWindow's static constructor.
    /// </summary>
    public class CustomMessageBox : StyledWindow<CustomMessageBox>
    {
        #region Public
        public CustomMessageBox()
        {
            // CenterOwner places the dialog over Owner. The overloads without an owner parameter
            // leave Owner unset.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// The factory is also given c =&gt; c.UpdateTitle(), which copies Caption into the
        /// window's Title so the title bar shows the caption.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = Factory.CreateProperty<string>(c => c.Caption, c => c.UpdateTitle());
        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
        
        public static readonly DependencyProperty MessageProperty = Factory.CreateProperty<string>(c => c.Message);
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        private const string DefaultOKText = "OK";
        /// <summary>
        /// Each button-text property falls back to its constant ("OK", "Cancel", "Yes", "No") when
        /// a caller does not set it.
        /// </summary>
        public static readonly DependencyProperty OKTextProperty = Factory.CreateProperty<string>(c => c.OKText, DefaultOKText);
        public string OKText
        {
            get => (string)GetValue(OKTextProperty);
            set => SetValue(OKTextProperty, value);
        }

        private const string DefaultCancelText = "Cancel";
        public static readonly DependencyProperty CancelTextProperty = Factory.CreateProperty<string>(c => c.CancelText, DefaultCancelText);
        public string CancelText
        {
            get => (string)GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }

        private const string DefaultYesText = "Yes";
        public static readonly DependencyProperty YesTextProperty = Factory.CreateProperty<string>(c => c.YesText, DefaultYesText);
        public string YesText
        {
            get => (string)GetValue(YesTextProperty);
            set => SetValue(YesTextProperty, value);
        }

        private const string DefaultNoText = "No";
        public static readonly DependencyProperty NoTextProperty = Factory.CreateProperty<string>(c => c.NoText, DefaultNoText);
        public string NoText
        {
            get => (string)GetValue(NoTextProperty);
            set => SetValue(NoTextProperty, value);
        }

        /// <summary>
        /// Buttons defaults to OK. Its callback runs UpdateButtonVisibility again, so changing
        /// Buttons after the template is applied shows or hides buttons at once.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = Factory.CreateProperty<CustomMessageBoxButtons>(c => c.Buttons, CustomMessageBoxButtons.OK, c => c.UpdateButtonVisibility());
        public CustomMessageBoxButtons Buttons
        {
            get => (CustomMessageBoxButtons)GetValue(ButtonsProperty);
            set => SetValue(ButtonsProperty, value);
        }

        /// <summary>
        /// Image defaults to None, which collapses the icon. Its callback runs UpdateImage again.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = Factory.CreateProperty<CustomMessageBoxImage>(c => c.Image, CustomMessageBoxImage.None, c => c.UpdateImage());
        public CustomMessageBoxImage Image
        {
            get => (CustomMessageBoxImage)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        /// <summary>
        /// Only ButtonClick writes Result. Closing the dialog any other way leaves Result at the
        /// property's default value, and Show returns that default.
        /// </summary>
        public static readonly DependencyProperty ResultProperty = Factory.CreateProperty<CustomMessageBoxResult>(c => c.Result);
        public CustomMessageBoxResult Result
        {
            get => (CustomMessageBoxResult)GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        /// <summary>
        /// These template parts stay null until OnApplyTemplate runs. The update methods test them
        /// for null to know whether the template exists yet.
        /// </summary>
        protected Button OkButton { get; set; }
        
        protected Button CancelButton { get; set; }

        protected Button YesButton { get; set; }

        protected Button NoButton { get; set; }

        protected Image ImageIcon { get; set; }
        
        /// <summary>
        /// GetTemplateChild throws ArgumentException if any of the four buttons or the image is
        /// missing or has the wrong type, so the window's template must supply all five.
        /// UpdateImage and UpdateButtonVisibility are called last because values set in an object
        /// initializer arrive before these parts exist and were skipped at that time.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            OkButton = GetTemplateChild<Button>("OkButton"); HookupButtonEvents(OkButton);
            CancelButton = GetTemplateChild<Button>("CancelButton"); HookupButtonEvents(CancelButton);
            YesButton = GetTemplateChild<Button>("YesButton"); HookupButtonEvents(YesButton);
            NoButton = GetTemplateChild<Button>("NoButton"); HookupButtonEvents(NoButton);
            ImageIcon = GetTemplateChild<Image>("ImageIcon");
            UpdateImage();
            UpdateButtonVisibility();
        }
        /// <summary>
        /// Every button shares one Click handler, which tells the buttons apart by reference. A
        /// visibility change on any button works out again which button takes focus.
        /// </summary>
        private void HookupButtonEvents(Button button)
        {
            button.Click += ButtonClick;
            button.IsVisibleChanged += (sender, args) => UpdateButtonFocus();
        }
        
        /// <summary>
        /// A sender that matches none of the four fields leaves Result unchanged, but the window
        /// still closes.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            if(sender == OkButton) { Result = CustomMessageBoxResult.OK; }
            else if(sender == CancelButton) { Result = CustomMessageBoxResult.Cancel; }
            else if(sender == YesButton) { Result = CustomMessageBoxResult.Yes; }
            else if(sender == NoButton) { Result = CustomMessageBoxResult.No; }
            // Closing ends ShowDialog inside the Show method, which then reads Result.
            Close();
        }

        /// <summary>
        /// Returns early until all four buttons are found, because the Buttons callback can run
        /// before the template is applied. A button is shown when its flag bit is set in Buttons,
        /// so a combined value such as YesNoCancel shows every button whose bit it shares.
        /// </summary>
        private void UpdateButtonVisibility()
        {
            if(OkButton == null || CancelButton == null || YesButton == null || NoButton == null)
            {
                return;
            }

            OkButton.Visibility = ((Buttons & CustomMessageBoxButtons.OK) > 0).ToVisibility();
            CancelButton.Visibility = ((Buttons & CustomMessageBoxButtons.Cancel) > 0).ToVisibility();
            YesButton.Visibility = ((Buttons & CustomMessageBoxButtons.Yes) > 0).ToVisibility();
            NoButton.Visibility = ((Buttons & CustomMessageBoxButtons.No) > 0).ToVisibility();
            UpdateButtonFocus();
        }

        /// <summary>
        /// OK takes priority over Yes: when the OK bit is set, Yes is never focused, and when
        /// neither bit is set, focus stays where it is. Focus on a button that is not yet visible
        /// does not take effect, which is why the IsVisibleChanged hook calls this method again.
        /// </summary>
        private void UpdateButtonFocus()
        {
            if(OkButton == null || YesButton == null)
            {
                return;
            }

            if((Buttons & CustomMessageBoxButtons.OK) > 0)
            {
                OkButton.Focus();
            }
            else if((Buttons & CustomMessageBoxButtons.Yes) > 0)
            {
                YesButton.Focus();
            }
        }

        private void UpdateTitle()
        {
            Title = Caption;
        }

        /// <summary>
        /// Sets both the window's title-bar Icon and the ImageIcon part from the same system icon,
        /// each converted with ToImageSource. Error maps to SystemIcons.Hand.
        /// </summary>
        private void UpdateImage()
        {
            if(ImageIcon == null) { return; }
            switch(Image)
            {
                case CustomMessageBoxImage.Exclamation:
                    var exclamation = System.Drawing.SystemIcons.Exclamation;
                    Icon = exclamation.ToImageSource();
                    ImageIcon.Source = exclamation.ToImageSource();
                    ImageIcon.Visibility = Visibility.Visible;
                    break;
                case CustomMessageBoxImage.Error:
                    var error = System.Drawing.SystemIcons.Hand;
                    Icon = error.ToImageSource();
                    ImageIcon.Source = error.ToImageSource();
                    ImageIcon.Visibility = Visibility.Visible;
                    break;
                case CustomMessageBoxImage.Asterisk:
                // The default label shares the Asterisk branch, so any enum value not listed here
                // shows the Information icon.
                default:
                    var asterisk = System.Drawing.SystemIcons.Information;
                    Icon = asterisk.ToImageSource();
                    ImageIcon.Source = asterisk.ToImageSource();
                    ImageIcon.Visibility = Visibility.Visible;
                    break;
                case CustomMessageBoxImage.Question:
                    var question = System.Drawing.SystemIcons.Question;
                    Icon = question.ToImageSource();
                    ImageIcon.Source = question.ToImageSource();
                    ImageIcon.Visibility = Visibility.Visible;
                    break;
                // None clears the window Icon and collapses the image, so an icon shown earlier
                // does not stay visible.
                case CustomMessageBoxImage.None:
                    Icon = null;
                    ImageIcon.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// The cast selects the (Window, string) overload, because a bare null would match both it
        /// and Show(string, string).
        /// </summary>
        public static CustomMessageBoxResult Show(string message)
        {
            return Show((Window)null, message);
        }

        /// <summary>
        /// A string third argument can only match the (Window, string, string) overload, so this
        /// call shows the box with no owner.
        /// </summary>
        public static CustomMessageBoxResult Show(string message, string caption)
        {
            return Show(null, message, caption);
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, so Result is read only after a button click
        /// or some other close. Buttons and Image keep their defaults here: an OK button and no
        /// icon.
        /// </summary>
        public static CustomMessageBoxResult Show(Window owner, string message)
        {
            var box = new CustomMessageBox
            {
                Owner = owner,
                Message = message
            };
            box.ShowDialog();
            return box.Result;
        }

        public static CustomMessageBoxResult Show(Window owner, string message, string caption)
        {
            var box = new CustomMessageBox
            {
                Owner = owner,
                Message = message,
                Caption = caption
            };
            box.ShowDialog();
            return box.Result;
        }
        
        /// <summary>
        /// This overload and those after it never set Owner, so the dialog opens with no owner
        /// window.
        /// </summary>
        public static CustomMessageBoxResult Show(string message, string caption, CustomMessageBoxButtons buttons)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = buttons
            };
            box.ShowDialog();
            return box.Result;
        }

        /// <summary>
        /// The icon parameter goes to Image, which selects both the title-bar icon and the image
        /// shown beside the message.
        /// </summary>
        public static CustomMessageBoxResult Show(string message, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = buttons,
                Image = icon
            };
            box.ShowDialog();
            return box.Result;
        }

        /// <summary>
        /// Each ShowCustom variant fixes the button set and replaces only the texts of the buttons
        /// it names. Every other button text keeps its default constant.
        /// </summary>
        public static CustomMessageBoxResult ShowCustomOK(string message, string caption, string okText)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.OK,
                OKText = okText
            };
            box.ShowDialog();
            return box.Result;
        }

        public static CustomMessageBoxResult ShowCustomOK(string message, string caption, string okText, CustomMessageBoxImage icon)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.OK,
                Image = icon,
                OKText = okText,
            };
            box.ShowDialog();
            return box.Result;
        }
        
        public static CustomMessageBoxResult ShowCustomOKCancel(string message, string caption, string okText, string cancelText)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.OKCancel,
                OKText = okText,
                CancelText = cancelText
            };
            box.ShowDialog();
            return box.Result;
        }
        
        public static CustomMessageBoxResult ShowCustomOKCancel(string message, string caption, string okText, string cancelText, CustomMessageBoxImage icon)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.OKCancel,
                Image = icon,
                OKText = okText,
                CancelText = cancelText
            };
            box.ShowDialog();
            return box.Result;
        }

        public static CustomMessageBoxResult ShowCustomYesNo(string message, string caption, string yesText, string noText)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.YesNo,
                YesText = yesText,
                NoText = noText
            };
            box.ShowDialog();
            return box.Result;
        }
        
        public static CustomMessageBoxResult ShowCustomYesNo(string message, string caption, string yesText, string noText, CustomMessageBoxImage icon)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.YesNo,
                Image = icon,
                YesText = yesText,
                NoText = noText
            };
            box.ShowDialog();
            return box.Result;
        }
        
        public static CustomMessageBoxResult ShowCustomYesNoCancel(string message, string caption, string yesText, string noText, string cancelText)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.YesNoCancel,
                YesText = yesText,
                NoText = noText,
                CancelText = cancelText
            };
            box.ShowDialog();
            return box.Result;
        }
        
        public static CustomMessageBoxResult ShowCustomYesNoCancel(string message, string caption, string yesText, string noText, string cancelText, CustomMessageBoxImage icon)
        {
            var box = new CustomMessageBox()
            {
                Message = message,
                Caption = caption,
                Buttons = CustomMessageBoxButtons.YesNoCancel,
                Image = icon,
                YesText = yesText,
                NoText = noText,
                CancelText = cancelText
            };
            box.ShowDialog();
            return box.Result;
        }
        #endregion
    }
}
