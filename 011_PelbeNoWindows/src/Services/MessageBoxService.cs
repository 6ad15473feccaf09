/*
 * Each call builds a new box, sets its owner and content, replaces button texts with any given to
 * the constructor, and then ShowDialog blocks until the user closes it, after which the box's
 * Result is returned. ShowMessage and ShowError go through Show, so every box gets the same owner
 * and button texts. The fields are set once and never changed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// Shows CustomMessageBox and OptionedMessageBox over the owner window, with the button texts
    /// given here in place of the boxes' own (a null text keeps the box's).
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// May be null, in which case the boxes open with no owner window.
        /// </summary>
        private readonly Window _owner;
        private readonly string _okText;
        private readonly string _cancelText;
        private readonly string _yesText;
        private readonly string _noText;

        public MessageBoxService(Window owner = null, string okText = null, string cancelText = null, string yesText = null, string noText = null)
        {
            _owner = owner;
            _okText = okText;
            _cancelText = cancelText;
            _yesText = yesText;
            _noText = noText;
        }

        public CustomMessageBoxResult Show(string message, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image)
        {
            var box = new CustomMessageBox { Owner = _owner, Message = message, Caption = caption, Buttons = buttons, Image = image };
            // A text given to the constructor wins, so passing only okText changes the OK button
            // and leaves Cancel, Yes and No with the box's own texts.
            box.OKText = _okText ?? box.OKText;
            box.CancelText = _cancelText ?? box.CancelText;
            box.YesText = _yesText ?? box.YesText;
            box.NoText = _noText ?? box.NoText;
            // Result is read only after ShowDialog returns, when the box is closed.
            box.ShowDialog();
            return box.Result;
        }

        public CustomMessageBoxResult ShowMessage(string message, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image)
            => Show(message, caption, buttons, image);

        public void ShowError(string message, string caption, string details, string source)
        {
            // Source "Sync", message "Failed" and details "Timeout" give the trace line "Sync:
            // Failed" followed by "Timeout" on the next line.
            Trace.TraceError("{0}: {1}\n{2}", source, message, details);
            // Null or empty details show the message alone; otherwise a blank line separates
            // message and details.
            Show(string.IsNullOrEmpty(details) ? message : message + "\n\n" + details, caption, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
        }

        public CustomMessageBoxResult ShowOptioned(string caption, IEnumerable<IMessageBoxOption> options, CustomMessageBoxButtons buttons)
        {
            // This box takes its content through its constructor; Owner is set afterwards, before
            // it is shown.
            var box = new OptionedMessageBox(caption, options, buttons) { Owner = _owner };
            box.OKText = _okText ?? box.OKText;
            box.CancelText = _cancelText ?? box.CancelText;
            box.YesText = _yesText ?? box.YesText;
            box.NoText = _noText ?? box.NoText;
            box.ShowDialog();
            return box.Result;
        }
    }
}
