using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The print page the shell opens for a completed match; it carries the licence feature that
    /// lets a completed match be printed.
    /// </summary>
    public class PrintMatchPageViewModel : CombatPageViewModel<PrintMatchPageViewModel>
    {
        public PrintMatchPageViewModel(PrintMatch printMatch, MatchStandardPageViewModel matchPage)
            : base(DisplayResources.PrintMatchPage, DisplayResources.CompletedMatches, "PrintCompletedMatch")
        {
            PrintMatch = printMatch;
            MatchPage = matchPage;
        }

        public PrintMatch PrintMatch { get; private set; }

        public MatchStandardPageViewModel MatchPage { get; private set; }
    }
}
