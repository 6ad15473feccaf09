/*
 * Payload handing over the saved match once the save has completed.
 */
using TalroDor.Data;
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class MatchSaveCompletedEventArgs : EventArgs
    {
        public Match Match { get; }

        public MatchSaveCompletedEventArgs(Match match)
        {
            Match = match;
        }
    }
}
