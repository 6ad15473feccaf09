/*
 * Payload holding only the object that raised the event.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class PrintClosedEventArgs : EventArgs
	{
		public PrintClosedEventArgs(object sender)
		{
			Sender = sender;
		}

		public object Sender { get; private set; }
	}
}
