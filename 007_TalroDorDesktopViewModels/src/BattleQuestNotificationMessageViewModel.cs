namespace TalroDor.Desktop.ViewModels {
    #region

    using System;
    using PelbeNo.Common.Enums;
    using TalroDor.Desktop.ViewModels.Interfaces;
    using PelbeNo.Windows.ViewModels;

    #endregion

    /// <summary>
    /// Defines the <see cref="BattleQuestNotificationMessageViewModel" />
    /// </summary>
    public class BattleQuestNotificationMessageViewModel : BaseViewModel<BattleQuestNotificationMessageViewModel>, INotificationMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BattleQuestNotificationMessageViewModel"/> class.
        /// </summary>
        /// <param name="message">The message<see cref="string"/></param>
        /// <param name="color">The color<see cref="TeamColor"/></param>
        public BattleQuestNotificationMessageViewModel(string message, TeamColor color) {
            // Message is stored as given; null or empty text is accepted without a check.
            this.Message = message;
            this.Color = color;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message {
            get { return this.GetValue<string>(c => c.Message); }
            set { this.SetValue<string>(c => c.Message, value); }
        }

        /// <summary>
        /// Gets or sets the Color
        /// </summary>
        public TeamColor Color {
            // Color holds the team colour that the text is shown in.
            get { return this.GetValue<TeamColor>(c => c.Color); }
            set { this.SetValue<TeamColor>(c => c.Color, value); }
        }

        /// <summary>
        /// Gets or sets the InsertedOn
        /// </summary>
        public DateTime InsertedOn {
            // InsertedOn is left unset by the constructor and defaults to DateTime.MinValue; the
            // creator must assign it for any time display or ordering to make sense.
            get { return this.GetValue<DateTime>(c => c.InsertedOn); }
            set { this.SetValue<DateTime>(c => c.InsertedOn, value); }
        }
        #endregion
    }
}
