/*
 * Event data that hands listeners the collection service that changed, so they can query its
 * current communicators.
 */
using System;

namespace PelbeNo.IO.Ports.Services
{
	public class FentetroCommunicatorsUpdatedEventArgs : EventArgs
	{
		public FentetroCommunicatorsUpdatedEventArgs(IFentetroCommunicatorCollectionService sender)
		{
			Sender = sender;
		}

		public IFentetroCommunicatorCollectionService Sender { get; }
	}
}
