/*
 * Process-wide chat state held in one lazily created instance: ban flags, per-user colors, the
 * message log, live-client pulses, visitor addresses and per-name load times. Send turns a
 * SendRequest into a BaseSendResponse after checks that throw CombatWebCommonException on failure.
 * For ban, unban and reset it updates the state before the caller runs the response's Execute on
 * the hub. Loaded, Log, AddUserHostAddress and UpdateClientPulse feed the data that the status and
 * list commands report. Only creation and Reset take the lock.
 */
using TalroDor.Web.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Common.Chat
{
    public sealed class ChatServiceSingleton
    {
        private const int MinimumMinutesBetweenLoadedAnnouncments = 5;

        private const string MasterAdminName = "talrodoradmin";

        private static volatile ChatServiceSingleton _chatServiceSingleton;

        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Color per user id, assigned on that user's first message and kept.
        /// </summary>
        private readonly Dictionary<int, string> _assignedChatColors = new Dictionary<int, string>();

        /// <summary>
        /// Ban flag per user id. An absent id reads as not banned, and IsUserBanned stores false
        /// for it.
        /// </summary>
        private readonly Dictionary<int, bool> _bannedUsers = new Dictionary<int, bool>();

        private readonly ChatColors _chatColors = new ChatColors();

        private readonly List<ChatLog> _chatLogs = new List<ChatLog>();

        private readonly Dictionary<Guid, DateTime> _liveClients = new Dictionary<Guid, DateTime>();

        /// <summary>
        /// Distinct non-empty host addresses; their count is what the status command shows as
        /// unique visits.
        /// </summary>
        private readonly List<string> _userHostAddresses = new List<string>();

        /// <summary>
        /// Last load time per user name; its keys are what /list reports, and they are never
        /// removed.
        /// </summary>
        private readonly Dictionary<string, DateTime> _userNameDictionary = new Dictionary<string, DateTime>();

        private ChatServiceSingleton()
        {
        }

        public static IEnumerable<ChatLog> ChatLogs
        {
            get
            {
                // Returns an array copy sorted oldest first, so callers enumerate a snapshot
                // rather than the live list.
                return Instance._chatLogs.OrderBy(x => x.DateTime).ToArray();
            }
        }

        public static ChatServiceSingleton Instance
        {
            get
            {
                // Double-checked creation: the volatile field lets the unlocked read see an
                // instance that is already published. The second null test under the lock stops
                // two threads from each creating one.
                if (_chatServiceSingleton != null)
                    return _chatServiceSingleton;

                lock (SyncRoot)
                {
                    if (_chatServiceSingleton == null)
                        _chatServiceSingleton = new ChatServiceSingleton();
                }

                return _chatServiceSingleton;
            }
        }

        public static void AddUserHostAddress(string userHostAddress)
        {
            if (string.IsNullOrEmpty(userHostAddress))
                return;

            if (!Instance._userHostAddresses.Contains(userHostAddress))
                Instance._userHostAddresses.Add(userHostAddress);
        }

        /// <summary>
        /// Reading also records false for an unknown id, so the dictionary grows with every user id
        /// that is checked.
        /// </summary>
        public static bool IsUserBanned(int userId)
        {
            if (!Instance._bannedUsers.ContainsKey(userId))
                Instance._bannedUsers[userId] = false;

            return Instance._bannedUsers[userId];
        }

        public static bool IsUserNameMasterAdminName(string userName)
        {
            return MasterAdminName.Equals(userName, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// A name is announced when it has not been seen, or was last loaded more than five minutes
        /// earlier, and its time is refreshed on every call. Loads at 0, 3 and 7 minutes announce
        /// only the first, since 3 plus 5 is later than 7. The master admin name is never
        /// announced.
        /// </summary>
        public static BaseSendResponse Loaded(string userName)
        {
            var shouldAnnounce = !Instance._userNameDictionary.ContainsKey(userName);

            if (!shouldAnnounce)
                shouldAnnounce = Instance._userNameDictionary[userName].AddMinutes(MinimumMinutesBetweenLoadedAnnouncments) < DateTime.UtcNow;

            Instance._userNameDictionary[userName] = DateTime.UtcNow;

            if (shouldAnnounce)
                shouldAnnounce = !IsUserNameMasterAdminName(userName);

            return new LoadedSendResponse(shouldAnnounce, userName);
        }

        public static void Log(int userId, string userName, string message)
        {
            var chatLog = new ChatLog(userId, userName, message);
            Instance._chatLogs.Add(chatLog);
        }

        /// <summary>
        /// The banned check runs before anything else, so a banned admin cannot run commands
        /// either. Plain text is validated and broadcast in the sender's color. Commands need admin
        /// rights and are tested in the order below, so the first matching prefix wins.
        /// </summary>
        public static BaseSendResponse Send(SendRequest sendRequest)
        {
            CheckIsSendRequestNull(sendRequest);

            CheckIsUserBanned(sendRequest);

            if (!sendRequest.IsCommand)
            {
                CheckIsMessageValid(sendRequest);
                return new BroadcastSendResponse(sendRequest.UserName, sendRequest.Message, ColorFor(sendRequest.UserId));
            }

            CheckIsUserAdmin(sendRequest);

            if (sendRequest.IsBanRequest)
            {
                CheckIsUserIdFound(sendRequest);
                CheckIsTryingToBanAdmin(sendRequest);

                // The flag is set here, so later messages from that id are refused even before the
                // hub applies the ban in Execute.
                Instance._bannedUsers[sendRequest.CommandUserId] = true;

                return new BanSendResponse(sendRequest.CommandUserId, sendRequest.CommandUser);
            }

            if (sendRequest.IsUnBanRequest)
            {
                CheckIsUserIdFound(sendRequest);

                Instance._bannedUsers[sendRequest.CommandUserId] = false;

                return new UnBanSendresponse(sendRequest.CommandUserId, sendRequest.CommandUser);
            }

            if (sendRequest.IsClearRequest)
                return new ClearSendResponse();

            if (sendRequest.IsStatusRequest)
                return new StatusSendResponse(Instance._userHostAddresses.Count, Instance.GetCountLiveClients());

            if (sendRequest.IsBillboardCommand)
                return new BillboardSendResponse(sendRequest.BillboardMessage);

            if (sendRequest.IsResetCommand)
            {
                Instance.Reset();
                return new ResetSendResponse();
            }

            if (sendRequest.IsListCommand)
                return new ListSendResponse(Instance.GetUsers());

            // A slash-prefixed line that matches no command, such as "/foo", ends here.
            throw new CombatWebCommonException("Message Not Supported");
        }

        public static void UpdateClientPulse(Guid id)
        {
            Instance._liveClients[id] = DateTime.UtcNow;
        }

        /// <summary>
        /// Null or empty text gets the generic error; text over 750 characters gets the length
        /// error.
        /// </summary>
        private static void CheckIsMessageValid(SendRequest sendRequest)
        {
            if (!sendRequest.IsMessageValid)
            {
                if(sendRequest.IsMessageTooLong)
                    throw new CombatWebCommonException("Message is more than 750 characters");

                throw new CombatWebCommonException("Message is not valid");
            }
        }

        private static void CheckIsSendRequestNull(SendRequest sendRequest)
        {
            if (sendRequest == null)
                throw new ArgumentNullException("sendRequest");
        }

        private static void CheckIsTryingToBanAdmin(SendRequest sendRequest)
        {
            if (sendRequest.CommandUserIsAdmin)
                throw new CombatWebCommonException("Do not ban yourself, admin, tis bad idea");
        }

        private static void CheckIsUserAdmin(SendRequest sendRequest)
        {
            if (!sendRequest.IsUserAdmin)
                throw new CombatWebCommonException("You are not authorized to execute commands");
        }

        private static void CheckIsUserBanned(SendRequest sendRequest)
        {
            if (IsUserBanned(sendRequest.UserId))
                throw new CombatWebCommonException("you are banned, and cannot send messages");
        }

        private static void CheckIsUserIdFound(SendRequest sendRequest)
        {
            if (sendRequest.UserIdNotFound)
                throw new CombatWebCommonException("User Name " + sendRequest.CommandUser + " was not found");
        }

        /// <summary>
        /// Ids below 1 always get the default color and are never stored. Other ids take the next
        /// color in the rotation once and keep it, so the first and eleventh users to speak share a
        /// color.
        /// </summary>
        private static string ColorFor(int userId)
        {
            if (userId < 1)
                return ChatColors.DefaultChatColor;

            if (!Instance._assignedChatColors.ContainsKey(userId))
                Instance._assignedChatColors[userId] = Instance._chatColors.Next();

            return Instance._assignedChatColors[userId];
        }

        /// <summary>
        /// Counts clients whose last pulse is newer than five seconds ago. A client silent for six
        /// seconds is not counted but stays in the dictionary.
        /// </summary>
        private int GetCountLiveClients()
        {
            return (from x in _liveClients.OrderByDescending(x => x.Value)
                    where x.Value > DateTime.UtcNow.AddSeconds(-5)
                    select x.Value).Count();
        }

        private IEnumerable<string> GetUsers()
        {
            return _userNameDictionary.Keys.ToArray();
        }

        /// <summary>
        /// Clears only the status counters; logs, bans, colors and known user names remain.
        /// </summary>
        private void Reset()
        {
            lock (SyncRoot)
            {
                Instance._liveClients.Clear();
                Instance._userHostAddresses.Clear();
            }
        }
    }
}
