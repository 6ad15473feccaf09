/*
 * Launcher screens valued 0 to 11 in declared order. They run from the admin and internet checks,
 * through login and the update outcomes, to ready for launch.
 */
namespace TalroDor.Common.Enums
{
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
        DoneReadyForLaunch,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        MustRunAsAdmin = NeedAdmin,
        /// <summary>
        /// Each alias shares the value of the member it names. Offline maps to
        /// OfflineLaunchDisabled, while OfflineUpTodate maps to OfflineLaunchEnabled.
        /// </summary>
        Pinging = CheckingForInternet,
        OfflineUpTodate = OfflineLaunchEnabled,
        Offline = OfflineLaunchDisabled,
        SignIn = Login,
        RequireUpdate = UpdateRequired,
        UpdateFailed = UpdateFailedLaunchEnabled,
        Locked = UpdateFailedLaunchDisabled,
        UpdateSkipped = UpdateSkippedLaunchEnabled,
        SkippingPeriodExpired = UpdateSkippedLaunchDisabled,
        UpdateComplete = DoneReadyForLaunch
    }
}
