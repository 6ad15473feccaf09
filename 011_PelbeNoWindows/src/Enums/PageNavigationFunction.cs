namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// What a PageNavigationEventArgs asks the application view model to do with its page.
    /// </summary>
    public enum PageNavigationFunction
    {
        Add,
        AddAndSelect,
        Delete,
        Select,
        Replace,
        Close,
        Closed,
        Back,
        Forward,
        Home,
        MainMenu,
        NotApplicable,
        Open,
        Show,
        Push,
        Set,
        Switch,
        Refresh,
        PageSelected,
        BackwardExternal,
        UpdateAlternateWindow
    }
}
