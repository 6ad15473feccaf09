using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// What a printout of a completed match shows: its name and one PrintMatchTeam a team.
    /// </summary>
    public class PrintMatch
    {
        public PrintMatch(MatchStandardPageViewModel matchPage)
        {
            Name = matchPage.Name;
            Teams = matchPage.Teams.Select(x => new PrintMatchTeam(x)).ToArray();
        }

        public string Name { get; private set; }

        public IEnumerable<PrintMatchTeam> Teams { get; private set; }
    }
}
