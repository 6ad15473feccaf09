/*
 * Page view model for the standard match's alternate window, passing an empty string and the
 * MatchStandard_AlternateWindow page type to its base.
 */
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchStandardPageAlternateWindowViewModel : IcePageViewModel<MatchStandardPageAlternateWindowViewModel>
    {
        #region Ctor
        public MatchStandardPageAlternateWindowViewModel() : base(string.Empty, IcePageType.MatchStandard_AlternateWindow)
        {
        }
        #endregion
    }
}
