/*
 * Immutable payload holding the updated game mode and the raising object.
 */
using TalroDor.Data;
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class GameModeUpdatedEventArgs : EventArgs
	{
		public GameModeUpdatedEventArgs(object sender, GameMode gameMode)
		{
			Sender = sender;
			GameMode = gameMode;
		}

		public GameMode GameMode { get; }
		/// <summary>
		/// Read from GameMode on every access, so a null GameMode throws here.
		/// </summary>
		public Guid GameModeId => GameMode.Id;
		public object Sender { get; private set; }
	}
}
