/*
 * Flags with values 1, 2 and 4; no member is zero, so default(FriendRequestConfiguration) has no
 * name.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum FriendRequestConfiguration
    {
        Unconfigured = (1 << 0),
        AllowRequests = (1 << 1),
        DenyRequests = (1 << 2),
    }
}
