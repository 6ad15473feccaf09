/*
 * Saves one match, or a sequence of matches, given as IMatch values.
 */
using System.Collections.Generic;

using TalroDor.Data.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchXmlService
    {
        void SaveMatch(IMatch match);

        void SaveMatches(IEnumerable<IMatch> matches);
    }
}
