/*
 * Holds a success flag with the card expiry, masked number and holder name.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
	public class CreditCardTrackDataTransportModel
	{
		public bool Success { get; set; }
		public DateTime? CardExpiration { get; set; }
		public string MaskedCardNumber { get; set; }
		public string CardHoldersName { get; set; }
	}
}
