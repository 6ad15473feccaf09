using System;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Kill notice for one hit: who fired, who was hit, and with which weapon. It shares the
    /// notification interface with the score notice, so both can be shown in one list.
    /// </summary>
    public class NotificationKillMessageViewModel : BaseViewModel<NotificationKillMessageViewModel>, INotificationMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationKillMessageViewModel"/> class.
        /// </summary>
        /// <param name="shooterDevice">The shooter device.</param>
        /// <param name="killedDevice">The killed device.</param>
        /// <param name="weapon">The weapon.</param>
        public NotificationKillMessageViewModel(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel killedDevice, DeviceType weapon)
        {
            // The constructor sets the devices and weapon but never InsertedOn. The time stays
            // default until a caller assigns it, unlike the score notice, which stamps itself on
            // creation.
            ShooterDevice = shooterDevice;
            KilledDevice = killedDevice;
            Weapon = weapon;
        }

        /// <summary>
        /// Gets or sets the inserted date.
        /// </summary>
        /// <value>The inserted on.</value>
        public DateTime InsertedOn
        {
            get { return GetValue(c => c.InsertedOn); }
            set { SetValue(c => c.InsertedOn, value); }
        }

        /// <summary>
        /// Gets or sets the shooter device.
        /// </summary>
        /// <value>The shooter device.</value>
        public MatchHostDeviceViewModel ShooterDevice
        {
            get { return GetValue(c => c.ShooterDevice); }
            set { SetValue(c => c.ShooterDevice, value); }
        }

        /// <summary>
        /// Gets or sets the killed device.
        /// </summary>
        /// <value>The killed device.</value>
        public MatchHostDeviceViewModel KilledDevice
        {
            get { return GetValue(c => c.KilledDevice); }
            set { SetValue(c => c.KilledDevice, value); }
        }

        /// <summary>
        /// Gets or sets the weapon.
        /// </summary>
        /// <value>The weapon.</value>
        public DeviceType Weapon
        {
            get { return GetValue(c => c.Weapon); }
            set { SetValue(c => c.Weapon, value); }
        }
    }
}
