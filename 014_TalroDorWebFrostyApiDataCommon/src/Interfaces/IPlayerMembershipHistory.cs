using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// Maps a consecutive range of calendar months that a player has been a member
    /// of a facility.
    /// </summary>
    public interface IPlayerMembershipHistory
    {
        /// <summary>
        /// First month covered by this range.
        /// </summary>
        DateTime StartDate { get; set; }
        /// <summary>
        /// Last month covered; months between StartDate and EndDate count as membership.
        /// </summary>
        DateTime EndDate { get; set; }
    }
}
