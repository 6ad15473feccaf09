/*
 * Bit flags for friend notifications, with None as zero.
 */
using System;

namespace TalroDor.Web.Data.Enums
{
    [Flags]
    public enum PlayerNotificationFlag
    {
        None = 0,
        FriendEmail = 1,
        FriendTextMessage = 2,
        FriendTextMessageError = 4,
    }
}
