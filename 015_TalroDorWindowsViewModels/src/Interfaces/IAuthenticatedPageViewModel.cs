/*
 * Extends a page view model with a call that marks the page authenticated for a given user name.
 */
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IAuthenticatedPageViewModel : IPageViewModel
    {
        #region Methods

        void MarkAuthenticated(string username);

        #endregion Methods
    }
}
