/*
 * Flags start at 1, so no member has the value zero.
 */
using System;

namespace TalroDor.Web.Data.Enums
{
    [Flags]
    public enum FriendRequestConfiguration
    {
        Unconfigured = 1,
        AllowRequests = 2,
        DenyRequests = 4,
    }
}
