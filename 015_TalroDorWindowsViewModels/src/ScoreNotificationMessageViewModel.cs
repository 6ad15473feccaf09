using System;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Score notice for one player. Its text is chosen by game mode and it is stamped with the
    /// local time at creation.
    /// </summary>
    public class ScoreNotificationMessageViewModel : BaseViewModel<ScoreNotificationMessageViewModel>, INotificationMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreNotificationMessageViewModel"/> class.
        /// </summary>
        /// <param name="playerName">Name of the player.</param>
        /// <param name="teamColor">The team color.</param>
        /// <param name="gameModeType">Type of the game mode.</param>
        public ScoreNotificationMessageViewModel(String playerName, Brush teamColor, GameModeType gameModeType)
            : this(DateTime.Now, FormatMessage(gameModeType, playerName), teamColor)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreNotificationMessageViewModel" /> class.
        /// </summary>
        /// <param name="insertedOn">The inserted on.</param>
        /// <param name="message">The message.</param>
        /// <param name="teamColor">The team color.</param>
        private ScoreNotificationMessageViewModel(DateTime insertedOn, String message, Brush teamColor)
        {
            InsertedOn = insertedOn;
            Message = message;
            TeamColor = teamColor;
        }

        /// <summary>
        /// Formats the message.
        /// </summary>
        /// <param name="gameModeType">Type of the game mode.</param>
        /// <param name="playerName">Name of the player.</param>
        /// <returns></returns>
        private static String FormatMessage(GameModeType gameModeType, String playerName)
        {
            // Only WhackAMole, Recon and JailBreak have a text. Every other mode falls through to
            // an empty message, and the notice is still created with the team color and time.
            switch (gameModeType)
            {
                case GameModeType.WhackAMole:
                    // FormatWith puts the player name into the localized display pattern for this
                    // mode.
                    return DisplayResources.WhackAMoleMessageFormat.FormatWith(playerName);

                case GameModeType.Recon:
                    return DisplayResources.ReconMessageFormat.FormatWith(playerName);

                case GameModeType.JailBreak:
                    return DisplayResources.XHasEscaped.FormatWith(playerName);
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public String Message
        {
            get { return GetValue(c => c.Message); }
            set { SetValue(c => c.Message, value); }
        }

        /// <summary>
        /// Gets or sets the color of the team.
        /// </summary>
        /// <value>The color of the team.</value>
        public Brush TeamColor
        {
            get { return GetValue(c => c.TeamColor); }
            set { SetValue(c => c.TeamColor, value); }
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
    }
}
