/*
 * Bundles a score view model with target and shooter devices. These are public writable fields, so
 * any handler can reassign them on the shared instance.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class HackerEventArgs : EventArgs
    {
        public ScoreHackerViewModel ScoreHackerViewModel;
        public MatchHostDeviceViewModel Target;
        public MatchHostDeviceViewModel Shooter;

        public HackerEventArgs(ScoreHackerViewModel score, MatchHostDeviceViewModel target, MatchHostDeviceViewModel shooter)
        {
            ScoreHackerViewModel = score;
            Target = target;
            Shooter = shooter;
        }
    }
}
