/*
 * Reports print progress as Current out of Total plus a Finished flag. When only a sender is
 * given, both counts default to zero and Finished to false.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class PrintingEventArgs : EventArgs
	{
		public PrintingEventArgs(object sender, bool finished = false, int total = 0, int current = 0)
		{
			Sender = sender;
			Finished = finished;
			Total = total;
			Current = current;
		}

		public object Sender { get; private set; }
		public int Current { get; private set; }
		public int Total { get; private set; }
		public bool Finished { get; private set; }
	}
}
