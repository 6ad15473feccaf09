/*
 * A bindable notification message with a team color and an insertion time, exposed through
 * INotificationMessage. Neither constructor sets InsertedOn, so callers assign it.
 */
using System;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
	public class MessageNotificationViewModel : BaseViewModel<MessageNotificationViewModel>, INotificationMessage
	{
		#region Constructors

		public MessageNotificationViewModel()
		{
			// The parameterless constructor defaults the color to White.
			TeamColor = TeamColor.White;
		}

		public MessageNotificationViewModel(String message, TeamColor teamColor)
		{
			Message = message;
			TeamColor = teamColor;
		}

		#endregion

		#region Public Properties

		public String Message
		{
			get { return GetValue<String>(c => c.Message); }
			set { SetValue(c => c.Message, value); }
		}

		public TeamColor TeamColor
		{
			get { return GetValue<TeamColor>(c => c.TeamColor); }
			set { SetValue(c => c.TeamColor, value); }
		}

		public DateTime InsertedOn
		{
			get { return GetValue<DateTime>(c => c.InsertedOn); }
			set { SetValue(c => c.InsertedOn, value); }
		}

		#endregion
	}
}
