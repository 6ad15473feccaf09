using System.Collections.Generic;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// Asks the user through a modal message box and returns the button that closed it.
    /// </summary>
    public interface IMessageBoxService
    {
        CustomMessageBoxResult Show(string message, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image);

        /// <summary>
        /// The same box as Show.
        /// </summary>
        CustomMessageBoxResult ShowMessage(string message, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image);

        /// <summary>
        /// An error box with an OK button that gives the message and, below it, the details; source names the
        /// place the error came from, for the trace.
        /// </summary>
        void ShowError(string message, string caption, string details, string source);

        /// <summary>
        /// Lists the options for the user to tick; the ticks are left in each option's Selected.
        /// </summary>
        CustomMessageBoxResult ShowOptioned(string caption, IEnumerable<IMessageBoxOption> options, CustomMessageBoxButtons buttons);
    }
}
