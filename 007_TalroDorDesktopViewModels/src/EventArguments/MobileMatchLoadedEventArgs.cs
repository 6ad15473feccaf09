/*
 * Payload carrying the loaded match setup, which stays publicly settable after construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class MobileMatchLoadedEventArgs : EventArgs
	{
		public MobileMatchLoadedEventArgs(MatchSetupViewModel matchSetup)
		{
			LoadedMatch = matchSetup;
		}
		public MatchSetupViewModel LoadedMatch { get; set; }
	}
}
