/*
 * Payload holding the raising object, which remains publicly settable.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class TargetScoresClearedEventArgs : EventArgs
	{
		public TargetScoresClearedEventArgs (object sender)
		{
            Sender = sender;
		}

        public object Sender { get; set; }
    }
}
