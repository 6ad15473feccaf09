/*
 * Payload carrying the match that is about to be saved.
 */
using TalroDor.Data;
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class MatchSaveStartedEventArgs : EventArgs
    {
        public Match Match { get; }

        public MatchSaveStartedEventArgs(Match match)
        {
            Match = match;
        }
    }
}
