/*
 * Builds a notification entry announcing a player's scoring event. The public constructor stamps
 * the current time and turns the game mode and winning mode into a localized message naming the
 * player. It passes these, with the team brush, to the private constructor, which stores them. All
 * three values are change-notifying properties read and written through the base view model's
 * GetValue and SetValue.
 */
using System;
using System.Windows.Media;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
  
    public class ScoreNotificationMessageViewModel : BaseViewModel<ScoreNotificationMessageViewModel>, INotificationMessage
    {
        public ScoreNotificationMessageViewModel(string playerName, Brush teamColor, GameModeType gameModeType, WinningMode winningMode): this(DateTime.Now, FormatMessage(gameModeType, winningMode, playerName), teamColor)
        {  }

        private ScoreNotificationMessageViewModel(DateTime insertedOn, string message, Brush teamColor)
        {
            InsertedOn = insertedOn;
            Message = message;
            TeamColor = teamColor;
        }

        /// <summary>
        /// Modes that have their own format return it with the player name filled in. TDM,
        /// Domination and any mode not listed fall through: a HighestPoints winning mode then
        /// reuses the whack-a-mole format, and anything else yields an empty message.
        /// </summary>
        private static string FormatMessage(GameModeType gameModeType, WinningMode winningMode, string playerName)
        {
            switch (gameModeType)
            {
                case GameModeType.WhackaMole:
                    return DisplayResources.WhackAMoleMessageFormat.FormatWith(playerName);
                case GameModeType.Recon:
                    return DisplayResources.ReconMessageFormat.FormatWith(playerName);
                case GameModeType.Escape:
                    return DisplayResources.XHasEscaped.FormatWith(playerName);
                case GameModeType.Hacker:
                    return DisplayResources.HackerMessageFormat.FormatWith(playerName);
                case GameModeType.TDM:
                case GameModeType.Domination:
                    break;
            }

            if (winningMode == WinningMode.HighestPoints)
            {
                return DisplayResources.WhackAMoleMessageFormat.FormatWith(playerName);
            }

            return string.Empty;
        }

        public string Message
        {
            get => GetValue(c => c.Message);
            set => SetValue(c => c.Message, value);
        }

        public Brush TeamColor
        {
            get => GetValue(c => c.TeamColor);
            set => SetValue(c => c.TeamColor, value);
        }

        public DateTime InsertedOn
        {
            get => GetValue(c=>c.InsertedOn);
            set => SetValue(c=>c.InsertedOn,value);
        }
    }
}
