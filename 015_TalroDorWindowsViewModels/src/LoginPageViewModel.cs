using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The login page of the shell's Help category; written only as far as the shell creates it.
    /// </summary>
    public class LoginPageViewModel : CombatPageViewModel<LoginPageViewModel>
    {
        public LoginPageViewModel()
            : base(DisplayResources.Login, DisplayResources.Help, "BasicFeature")
        {
        }
    }
}
