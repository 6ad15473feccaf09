/*
 * Holds the list of notifications shown in the UI. It subscribes to ShowNotificationEventArgs on
 * the event hub when constructed and unsubscribes when disposed. Each event becomes a
 * NotificationViewModel that is added on the UI thread. One close command and one open command are
 * shared by all notifications, which pass themselves as the command parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class NotificationsViewModel : BaseViewModel<NotificationsViewModel>
    {
        readonly ICommand _closeCommand;
        readonly IEventHub _eventHub;
        readonly ICommand _openCommand;

        /// <summary>
        /// Resolves the event hub from the container; the other constructor accepts a hub directly.
        /// </summary>
        public NotificationsViewModel()
            : this(Container.GetObject<IEventHub>())
        {
        }

        public NotificationsViewModel(IEventHub eventHub)
        {
            _eventHub = eventHub;
            _closeCommand = new RelayCommand(CloseNotification);
            _openCommand = new RelayCommand(OpenNotification);

            Notifications = new ObservableCollection<NotificationViewModel>();
            _eventHub.Subscribe<ShowNotificationEventArgs>(OnShowNotification);
        }

        public ObservableCollection<NotificationViewModel> Notifications
        {
            get { return GetValue(c => c.Notifications); }
            set { SetValue(c => c.Notifications, value); }
        }

        protected override void Dispose(bool disposing)
        {
            // After unsubscribing, a disposed instance no longer adds notifications.
            _eventHub?.Unsubscribe<ShowNotificationEventArgs>(OnShowNotification);
            base.Dispose(disposing);
        }

        void CloseNotification(object obj)
        {
            CloseNotification(obj as NotificationViewModel);
        }

        void CloseNotification(NotificationViewModel notificationViewModel)
        {
            // A command parameter that is not a NotificationViewModel arrives here as null and
            // throws.
            if (notificationViewModel == null) throw new ArgumentException("PARAMETER IS NOT A NOTIFICATIONVIEWMODEL");

            Notifications.RemoveOnUi(notificationViewModel);
        }

        void OnShowNotification(ShowNotificationEventArgs obj)
        {
            var notificationViewModel = new NotificationViewModel(
                obj, _closeCommand, _openCommand);

            // The add goes through UiThread.Invoke, so the collection changes on the UI thread
            // whatever thread published the event.
            UiThread.Invoke(() => Notifications.AddOnUi(notificationViewModel));
        }

        void OpenNotification(object obj)
        {
            var notificationViewModel = obj as NotificationViewModel;
            if (notificationViewModel == null) throw new ArgumentException("PARAMETER IS NOT A NOTIFICATIONVIEWMODEL");

            // The open action runs before the notification is removed; if the action throws, the
            // notification stays in the list.
            notificationViewModel.Open();
            CloseNotification(notificationViewModel);
        }
    }
}
