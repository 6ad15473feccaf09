/*
 * Lists target matches up to a limit, saves one match, and deletes all matches.
 */
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ITargetService
    {
        IEnumerable<ITargetMatch> GetMatches(int limit);

        void SaveMatch(ITargetMatch match);

        void DeleteAllMatches();
    }
}
