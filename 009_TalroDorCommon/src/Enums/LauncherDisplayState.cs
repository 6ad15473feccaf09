namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Screens the launcher can show while it checks for updates and login before launch.
    /// </summary>
    public enum LauncherDisplayState
    {
        NeedAdmin,
        CheckingForInternet,
        OfflineLaunchDisabled,
        OfflineLaunchEnabled,
        Login,
        UpdateRequired,
        Updating,
        UpdateFailedLaunchEnabled,
        UpdateFailedLaunchDisabled,
        UpdateSkippedLaunchEnabled,
        UpdateSkippedLaunchDisabled,
        DoneReadyForLaunch
    }
}
