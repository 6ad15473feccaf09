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
        /// Lists the options for the user to tick; the ticks are left in each option's Selected.
        /// </summary>
        CustomMessageBoxResult ShowOptioned(string caption, IEnumerable<IMessageBoxOption> options, CustomMessageBoxButtons buttons);
    }
}
