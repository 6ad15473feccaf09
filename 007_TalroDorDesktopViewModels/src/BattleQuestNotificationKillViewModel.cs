namespace TalroDor.Desktop.ViewModels {
    #region

    using System;
    using PelbeNo.Common.Enums;
    using TalroDor.Desktop.ViewModels.Interfaces;
    using PelbeNo.Windows.ViewModels;

    #endregion

    /// <summary>
    /// Defines the <see cref="BattleQuestNotificationKillViewModel" />
    /// </summary>
    public class BattleQuestNotificationKillViewModel : BaseViewModel<BattleQuestNotificationKillViewModel>, INotificationMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BattleQuestNotificationKillViewModel"/> class.
        /// </summary>
        /// <param name="shooterPlayer">The shooterPlayer<see cref="BattleQuestMatchPlayerViewModel"/></param>
        /// <param name="killedPlayer">The killedPlayer<see cref="BattleQuestMatchPlayerViewModel"/></param>
        /// <param name="deviceType">The deviceType<see cref="DeviceType"/></param>
        public BattleQuestNotificationKillViewModel(BattleQuestMatchPlayerViewModel shooterPlayer, BattleQuestMatchPlayerViewModel killedPlayer, DeviceType deviceType) {
            // The players are kept as passed, with no null check, so a binding to a shooter or
            // victim detail gets null when one is missing.
            this.ShooterPlayer = shooterPlayer;
            this.KilledPlayer = killedPlayer;
            // Setting through the property rather than a field raises change notification, even
            // during construction.
            this.DeviceType = deviceType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ShooterPlayer
        /// </summary>
        public BattleQuestMatchPlayerViewModel ShooterPlayer {
            // Each property keeps its value in the base view model's store, keyed by the lambda's
            // member, so a set goes through SetValue and is not kept in a field on this class.
            get { return this.GetValue<BattleQuestMatchPlayerViewModel>(c => c.ShooterPlayer); }
            set { this.SetValue<BattleQuestMatchPlayerViewModel>(c => c.ShooterPlayer, value); }
        }

        /// <summary>
        /// Gets or sets the KilledPlayer
        /// </summary>
        public BattleQuestMatchPlayerViewModel KilledPlayer {
            get { return this.GetValue<BattleQuestMatchPlayerViewModel>(c => c.KilledPlayer); }
            set { this.SetValue<BattleQuestMatchPlayerViewModel>(c => c.KilledPlayer, value); }
        }

        /// <summary>
        /// Gets or sets the DeviceType
        /// </summary>
        public DeviceType DeviceType {
            get { return this.GetValue<DeviceType>(c => c.DeviceType); }
            set { this.SetValue<DeviceType>(c => c.DeviceType, value); }
        }


        /// <summary>
        /// Gets or sets the InsertedOn
        /// </summary>
        public DateTime InsertedOn {
            // The constructor never sets InsertedOn, so it stays at DateTime's default (year 1,
            // midnight) until the creator assigns it; code that sorts notifications by time would
            // otherwise place such a notification first.
            get { return this.GetValue<DateTime>(c => c.InsertedOn); }
            set { this.SetValue<DateTime>(c => c.InsertedOn, value); }
        }

        #endregion
    }
}
