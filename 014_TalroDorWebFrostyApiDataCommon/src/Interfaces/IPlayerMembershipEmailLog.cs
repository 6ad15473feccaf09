/*
 * Records that a membership email of one type was sent to a player, and when.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IPlayerMembershipEmailLog
    {
        Guid Id { get; set; }

        int PlayerId { get; set; }

        MembershipEmailType MembershipEmailType { get; set; }

        DateTime SentDateTime { get; set; }
    }
}
