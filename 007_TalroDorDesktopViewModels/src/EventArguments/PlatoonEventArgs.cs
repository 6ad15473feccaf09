using System;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    /// <summary>
    /// Links a scoring platoon to an optional domination box. DominationBox is null when none is
    /// given.
    /// </summary>
    public class PlatoonEventArgs : EventArgs
    {

        public PlatoonEventArgs(ScorePlatoonViewModel scorePlatoonViewModel, MatchHostDeviceViewModel dominationBox = null)
        {
            ScorePlatoonViewModel = scorePlatoonViewModel;
            DominationBox = dominationBox;
        }

        public MatchHostDeviceViewModel DominationBox { get; }
        /// <summary>
        /// Derived on each read from the team color, so it always follows the team's current color.
        /// </summary>
        public DominationBucketColor DominationBucketColor => this.ScorePlatoonViewModel.MatchTeamViewModel.TeamColor.ToDominationBucketColor();
        public ScorePlatoonViewModel ScorePlatoonViewModel { get; }
    }
}
