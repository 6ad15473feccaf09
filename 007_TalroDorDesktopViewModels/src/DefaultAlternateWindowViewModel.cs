/*
 * Builds the default alternate page view model by passing an empty string and
 * IcePageType.DefaultAlternate to its base.
 */
#region  - Using Directives -

using PelbeNo.Windows.Enums;

#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class DefaultAlternateWindowViewModel : IcePageViewModel<DefaultAlternateWindowViewModel>
    {
        public DefaultAlternateWindowViewModel() : base(string.Empty, IcePageType.DefaultAlternate)
        { }
    }
}
