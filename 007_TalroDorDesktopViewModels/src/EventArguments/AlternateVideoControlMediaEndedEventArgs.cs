/*
 * Event payload with no data of its own; the event being raised is the signal.
 */
using System;

using TalroDor.Desktop.ViewModels.Interfaces;


namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class AlternateVideoControlMediaEndedEventArgs : EventArgs
	{
		public AlternateVideoControlMediaEndedEventArgs ()
		{
		}
	}
}
