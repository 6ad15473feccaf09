/*
 * Event data asking for a login to be shown, holding the page to return to afterwards and a
 * quick-login flag that defaults to true.
 */
using System;

using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class ShowLoginEventArgs : EventArgs
    {
        public ShowLoginEventArgs(IPageViewModel returnPage, bool quickLogin = true)
        {
            ReturnPage = returnPage;
            QuickLogin = quickLogin;
        }

        public IPageViewModel ReturnPage { get; private set; }

        public bool QuickLogin { get; private set; }
    }
}
