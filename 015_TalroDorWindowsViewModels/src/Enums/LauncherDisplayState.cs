/*
 * Screens a launcher can show, from checking for internet through to ready for launch.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum LauncherDisplayState {
        CheckingForInternet,
        OfflineLaunchDisabled,
        OfflineLaunchEnabled,
        Login,
        Updating,
        /// <summary>
        /// Failed and skipped updates each split into launch enabled and disabled states.
        /// </summary>
        UpdateFailedLaunchEnabled,
        UpdateFailedLaunchDisabled,
        UpdateSkippedLaunchEnabled,
        UpdateSkippedLaunchDisabled,
        DoneReadyForLaunch
    }
}
