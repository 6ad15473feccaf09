/*
 * Message payload sent to chat clients, built only through three factories, each of which sets
 * exactly one of the standard, billboard and unsigned flags. The stored sender name is exposed
 * through UserName, which hides the master admin account behind the shared admin display name.
 */
namespace TalroDor.Web.Common.Chat
{
    public class BroadcastMessageModel
    {
        private readonly string _userName;

        private BroadcastMessageModel(string userName, string message, string color, bool isStandardMessage,
            bool isBillboardMessage, bool isUnsigned)
        {
            _userName = userName;
            Message = message;
            Color = color;
            IsStandardMessage = isStandardMessage;
            IsBillboardMessage = isBillboardMessage;
            IsUnsigned = isUnsigned;
        }

        public string Color { get; private set; }

        public bool IsBillboardMessage { get; private set; }

        public bool IsStandardMessage { get; private set; }

        public bool IsUnsigned { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// A name equal to the master admin name, compared ignoring case under the current culture,
        /// comes back as "admin". Unsigned messages keep their empty name.
        /// </summary>
        public string UserName
        {
            get
            {
                if (ChatServiceSingleton.IsUserNameMasterAdminName(_userName))
                    return BaseSendResponse.AdminUserName;

                return _userName;
            }
        }

        public static BroadcastMessageModel ForBillboardFactory(string userName, string message, string color)
        {
            return new BroadcastMessageModel(userName, message, color, false, true, false);
        }

        public static BroadcastMessageModel ForStandardFactory(string userName, string message, string color)
        {
            return new BroadcastMessageModel(userName, message, color, true, false, false);
        }

        /// <summary>
        /// A message with no sender: the name is empty and only IsUnsigned is true.
        /// </summary>
        public static BroadcastMessageModel ForUnsignedFactory(string message, string color)
        {
            return new BroadcastMessageModel(string.Empty, message, color, false, false, true);
        }
    }
}
