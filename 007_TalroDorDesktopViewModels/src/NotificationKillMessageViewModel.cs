/*
 * View model for a kill notification that names the shooter device, the killed device and the
 * weapon type. Each property is stored through the base view model's GetValue and SetValue, keyed
 * by the property expression.
 */
using System;
using System.Linq.Expressions;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class NotificationKillMessageViewModel : BaseViewModel<NotificationKillMessageViewModel>, INotificationMessage
    {
        /// <summary>
        /// The constructor does not set this, so it keeps its default value until it is assigned.
        /// </summary>
        public DateTime InsertedOn
        {
            get { return GetValue(c => c.InsertedOn); }
            set { SetValue(c => c.InsertedOn, value); }
        }

        public MatchHostDeviceViewModel ShooterDevice
        {
            get { return GetValue(c => c.ShooterDevice); }
            set { SetValue(c => c.ShooterDevice, value); }
        }

        public MatchHostDeviceViewModel KilledDevice
        {
            get { return GetValue(c => c.KilledDevice); }
            set { SetValue(c => c.KilledDevice, value); }
        }

        public DeviceType Weapon
        {
            get { return GetValue(c => c.Weapon); }
            set { SetValue(c => c.Weapon, value); }
        }

        public NotificationKillMessageViewModel(
            MatchHostDeviceViewModel shooterDevice,
            MatchHostDeviceViewModel killedDevice,
            DeviceType weapon)
        {
            ShooterDevice = shooterDevice;
            KilledDevice = killedDevice;
            Weapon = weapon;
        }
    }
}
