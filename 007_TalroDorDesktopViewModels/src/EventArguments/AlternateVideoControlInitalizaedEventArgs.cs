/*
 * Event payload that carries no data; raising the event is the whole signal.
 */
using System;

using TalroDor.Desktop.ViewModels.Interfaces;


namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class AlternateVideoControlInitalizaedEventArgs : EventArgs
	{
		public AlternateVideoControlInitalizaedEventArgs ()
		{
		}
	}
}
