/*
 * Bindable view model for one notification. It carries the status, the message, the shared open
 * and close commands, and an optional action to run when the notification is opened. Equality
 * rests on a Guid created for each instance, so two notifications with identical text are still
 * distinct items.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Services;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class NotificationViewModel : BaseViewModel<NotificationViewModel>, IEquatable<NotificationViewModel>
    {
        readonly Guid _id = Guid.NewGuid();
        readonly Action _openAction;

        public ICommand CloseCommand
        {
            get { return GetValue(c => c.CloseCommand); }
            set { SetValue(c => c.CloseCommand, value); }
        }

        public string Message
        {
            get { return GetValue(c => c.Message); }
            set { SetValue(c => c.Message, value); }
        }

        public NotificationStatus NotificationStatus
        {
            get { return GetValue(c => c.NotificationStatus); }
            set { SetValue(c => c.NotificationStatus, value); }
        }

        public ICommand OpenCommand
        {
            get { return GetValue(c => c.OpenCommand); }
            set { SetValue(c => c.OpenCommand, value); }
        }

        /// <summary>
        /// All state is set here; the public constructor only unpacks the event arguments.
        /// </summary>
        private NotificationViewModel(
            NotificationStatus notificationStatus,
            string message,
            ICommand closeCommand,
            ICommand openCommand,
            Action openAction)
        {
            NotificationStatus = notificationStatus;
            Message = message;
            CloseCommand = closeCommand;
            OpenCommand = openCommand;
            _openAction = openAction;
        }

        public NotificationViewModel(
            ShowNotificationEventArgs showNotificationEventArgs,
            ICommand closeCommand,
            ICommand openCommand)
            : this(
                showNotificationEventArgs.NotificationStatus,
                showNotificationEventArgs.Message,
                closeCommand,
                openCommand,
                showNotificationEventArgs.OpenAction)
        {
        }

        /// <summary>
        /// Does nothing when the notification was created without an open action.
        /// </summary>
        public void Open()
        {
            _openAction?.Invoke();
        }

        /// <summary>
        /// Null and objects that are not notifications compare unequal through the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as NotificationViewModel);
        }

        /// <summary>
        /// Hashes the same Guid that Equals compares, which keeps the two consistent in hashed
        /// collections.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public bool Equals(NotificationViewModel other)
        {
            return other != null && _id.Equals(other._id);
        }
    }
}
