/*
 * Payload carrying the match page view model for a stopped match; it remains publicly settable.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class MatchStoppedEventArgs : EventArgs
    {
        public MatchStoppedEventArgs(MatchPageViewModel matchPage)
        {
            MatchPage = matchPage;
        }

        public MatchPageViewModel MatchPage { get; set; }
    }
}
