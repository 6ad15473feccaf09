/*
 * One chat line record, stamped with the UTC time at which it was constructed.
 */
using System;

namespace TalroDor.Web.Common.Chat
{
    public class ChatLog
    {
        public ChatLog(int userId, string userName, string message)
        {
            DateTime = DateTime.UtcNow;
            UserId = userId;
            UserName = userName;
            Message = message;
        }

        public DateTime DateTime { get; }

        /// <summary>
        /// Converts that time to the server's local zone; for example, user 42 named bob gives
        /// "&lt;local time&gt; - 42: bob".
        /// </summary>
        public string DisplayUser
        {
            get
            {
                return $"{DateTime.ToLocalTime()} - {UserId}: {UserName}";
            }
        }

        public string Message { get; private set; }

        public int UserId { get; }

        public string UserName { get; }
    }
}
