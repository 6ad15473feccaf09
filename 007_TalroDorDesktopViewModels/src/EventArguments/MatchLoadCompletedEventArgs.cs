/*
 * Payload handing over the match setup view model once loading has completed.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class MatchLoadCompletedEventArgs : EventArgs
	{
		public MatchSetupViewModel MatchSetupViewModel { get; }

		public MatchLoadCompletedEventArgs(MatchSetupViewModel matchSetup)
		{
			MatchSetupViewModel = matchSetup;
		}
	}
}
