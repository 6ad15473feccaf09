/*
 * Turns notification requests into ShowNotificationEventArgs and publishes them on an event hub.
 * The three public methods differ only in the NotificationStatus they set; each passes the service
 * itself as sender and hands the caller's open action through unchanged.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Services
{
    public class NotificationService : INotificationService
    {
        private readonly IEventHub _eventHub;

        /// <summary>
        /// Default constructor for the notification system
        /// </summary>
        public NotificationService()
            : this(Container.GetObject<IEventHub>())
        {
        }

        /// <summary>
        /// Uses the given hub as is, with no null check, so a null hub only fails when the first
        /// notification is published.
        /// </summary>
        public NotificationService(IEventHub eventHub)
        {
            _eventHub = eventHub;
        }

        public void Add(string message, System.Action openAction)
        {
            // The service passes itself as sender, so handlers can tell which instance raised the
            // notification.
            ShowNotificationEventArgs args = new ShowNotificationEventArgs(message, NotificationStatus.Add, this, openAction);
            _eventHub.Publish(args);
        }

        public void Error(string message, System.Action openAction)
        {
            ShowNotificationEventArgs args = new ShowNotificationEventArgs(message, NotificationStatus.Error, this, openAction);
            _eventHub.Publish(args);
        }

        public void Success(string message, System.Action openAction)
        {
            ShowNotificationEventArgs args = new ShowNotificationEventArgs(message, NotificationStatus.Success, this, openAction);
            _eventHub.Publish(args);
        }
    }

    /// <summary>
    /// All four values are set once in the constructor and have private setters, so an instance
    /// cannot change after it is published.
    /// </summary>
    public class ShowNotificationEventArgs : System.EventArgs
    {
        public ShowNotificationEventArgs(string message, NotificationStatus notificationStatus, object sender, System.Action openAction)
        {
            Message = message;
            NotificationStatus = notificationStatus;
            Sender = sender;
            OpenAction = openAction;
        }

        public string Message { get; private set; }
        public NotificationStatus NotificationStatus { get; private set; }
        public System.Action OpenAction { get; private set; }
        public object Sender { get; private set; }
    }
}
