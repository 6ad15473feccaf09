/*
 * Carries progress for one item, identified by a Guid, as a current count out of a total.
 */
using System;

namespace TalroDor.Web.Common.EventArguments {
    public class CombatServcieDetailEventArgs : EventArgs {
        public Guid Id { get; private set; }
        public int CurrentProgress { get; private set; }
        public int TotalProgress { get; private set; }

        /// <summary>
        /// The values are stored as given and never checked, so the current count can be larger
        /// than the total.
        /// </summary>
        public CombatServcieDetailEventArgs(Guid id, int currentProgress, int totalProgress) {
            TotalProgress = totalProgress;
            CurrentProgress = currentProgress;
            Id = id;
        }
    }
}
