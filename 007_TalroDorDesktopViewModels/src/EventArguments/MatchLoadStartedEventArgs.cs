/*
 * Payload carrying the match setup when loading starts; the setup stays publicly settable.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class MatchLoadStartedEventArgs : EventArgs
	{
		public MatchSetupViewModel MatchSetup { get; set; }
	
		public MatchLoadStartedEventArgs(MatchSetupViewModel matchSetup)
		{
			MatchSetup = matchSetup;
		}
	}
}
