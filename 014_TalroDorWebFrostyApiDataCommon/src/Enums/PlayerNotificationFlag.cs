/*
 * Bit flags for friend notifications; each member is one bit and None is 0.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum PlayerNotificationFlag
    {
        None = 0,
        FriendEmail = 1 << 0,
        FriendTextMessage = 1 << 1,
        FriendTextMessageError = 1 << 2,
    }
}
