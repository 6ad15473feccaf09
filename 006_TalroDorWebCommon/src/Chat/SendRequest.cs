/*
 * Parses one chat line typed by a user. The command properties test prefixes of the raw message,
 * and the identity properties ask the IChatContext again on every read instead of caching.
 * Matching is by prefix only, so "/clearall" counts as /clear. ChatServiceSingleton.Send reads
 * these properties in a fixed order, and that order settles overlapping prefixes.
 */
using TalroDor.Web.Common.Exceptions;
using System;

namespace TalroDor.Web.Common.Chat
{
    public class SendRequest
    {
        private const string BanCommand = "/ban ";

        private const string BillboardCommand = "/billboard";

        private const string BillboardCommandShort = "/b";

        private const string ClearCommand = "/clear";

        private const string CommandDelimiter = "/";

        private const string ListCommand = "/list";

        private const int MaxMessageLength = 750;

        private const string ResetCommand = "/reset";

        private const string StatusCommand = "/status";

        private const string UnBanCommand = "/unban ";

        private readonly IChatContext _chatContext;

        public SendRequest(IChatContext chatContext, string message)
        {
            _chatContext = chatContext;
            Message = message;
        }

        /// <summary>
        /// Picks the long or short form by where the first space falls. In "/billboard hi" the
        /// space is at 10, the long command's length, which yields " hi" with its leading space
        /// kept; in "/b hi" it is at 2. Replace removes every occurrence of the command text, not
        /// only the prefix, and a first space anywhere else throws.
        /// </summary>
        public string BillboardMessage
        {
            get
            {
                var indexOfSpace = Message.IndexOf(" ", StringComparison.Ordinal);
                if (indexOfSpace.Equals(BillboardCommand.Length))
                    return Message.Replace(BillboardCommand, string.Empty);

                if (indexOfSpace.Equals(BillboardCommandShort.Length))
                    return Message.Replace(BillboardCommandShort, string.Empty);

                throw new CombatWebCommonException("Unable to parse billboard command message");
            }
        }

        /// <summary>
        /// Strips the ban and unban command text to leave the target name, so "/ban bob" and
        /// "/unban bob" both give "bob". "/unban " does not contain "/ban ", so the first Replace
        /// leaves unban lines intact.
        /// </summary>
        public string CommandUser
        {
            get
            {
                return Message.Replace(BanCommand, string.Empty).Replace(UnBanCommand, string.Empty);
            }
        }

        /// <summary>
        /// Each read asks the context again; a value below 1 means the name was not found, as
        /// UserIdNotFound tests.
        /// </summary>
        public int CommandUserId
        {
            get
            {
                return _chatContext.FindUserId(CommandUser);
            }
        }

        public bool CommandUserIsAdmin
        {
            get
            {
                return _chatContext.IsUserAdmin(CommandUser);
            }
        }

        public bool IsBanRequest
        {
            get
            {
                return Message.StartsWith(BanCommand);
            }
        }

        /// <summary>
        /// The short "/b" prefix also matches "/ban ", so ban commands are excluded first;
        /// "/billboard" itself also starts with "/b".
        /// </summary>
        public bool IsBillboardCommand
        {
            get
            {
                if (Message.StartsWith(BanCommand))
                    return false;

                return Message.StartsWith(BillboardCommand) || Message.StartsWith(BillboardCommandShort);
            }
        }

        public bool IsClearRequest
        {
            get
            {
                return Message.StartsWith(ClearCommand);
            }
        }

        public bool IsCommand
        {
            get
            {
                return Message.StartsWith(CommandDelimiter);
            }
        }

        public bool IsListCommand
        {
            get
            {
                return Message.StartsWith(ListCommand);
            }
        }

        public bool IsMessageTooLong
        {
            get
            {
                return Message.Length > MaxMessageLength;
            }
        }

        /// <summary>
        /// Null or empty text, or more than 750 characters, is invalid; exactly 750 characters is
        /// allowed.
        /// </summary>
        public bool IsMessageValid
        {
            get
            {
                return !string.IsNullOrEmpty(Message) && !IsMessageTooLong;
            }
        }

        public bool IsResetCommand
        {
            get
            {
                return Message.StartsWith(ResetCommand);
            }
        }

        public bool IsStatusRequest
        {
            get
            {
                return Message.StartsWith(StatusCommand);
            }
        }

        public bool IsUnBanRequest
        {
            get
            {
                return Message.StartsWith(UnBanCommand);
            }
        }

        public bool IsUserAdmin
        {
            get
            {
                return _chatContext.IsUserAdmin(UserName);
            }
        }

        public string Message { get; }

        public int UserId
        {
            get
            {
                return _chatContext.UserId;
            }
        }

        public bool UserIdNotFound
        {
            get
            {
                return CommandUserId < 1;
            }
        }

        public string UserName
        {
            get
            {
                return _chatContext.UserName;
            }
        }
    }
}
