/*
 * Event data carrying the current and total progress for one detail id. The values are stored as
 * given, with no check that current stays within total.
 */
using TalroDor.Web.Common.Interfaces;
using System;

namespace TalroDor.Web.Common.EventArguments
{

    public class CombatServiceDetailEventArgs : EventArgs
    {
        public CombatServiceDetailEventArgs(Guid id, int currentProgress, int totalProgress)
        {
            TotalProgress = totalProgress;
            CurrentProgress = currentProgress;
            Id = id;
        }

        public Guid Id { get; private set; }

        public int CurrentProgress { get; private set; }

        public int TotalProgress { get; private set; }
    }
}
