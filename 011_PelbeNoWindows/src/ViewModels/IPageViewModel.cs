namespace PelbeNo.Windows.ViewModels
{
    /// <summary>
    /// A page the application view model shows and navigates between.
    /// </summary>
    public interface IPageViewModel
    {
        string PageName { get; }
        string PageCategory { get; }
        bool ShowInMenu { get; }
        bool IsPageLoaded { get; }

        void PageLoaded();
        void PageUnloaded();
    }
}
