/*
 * Immutable payload naming a page view model, whether the change was an addition (IsAdded), and
 * the object that raised the event.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class AlternateWindowChangedEventArgs : EventArgs
	{
		public AlternateWindowChangedEventArgs(object sender, IIcePageViewModel icePageViewModel, bool isAdded)
		{
			Sender = sender;
			IcePageViewModel = icePageViewModel;
			IsAdded = isAdded;
		}

		public IIcePageViewModel IcePageViewModel { get; private set; }
		public bool IsAdded { get; private set; }
		public object Sender { get; private set; }
	}
}
