/*
 * Carries a stored card token with optional expiry and billing details. Only the month and year of
 * the expiry are kept. Both stay null when no date is given.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.TransferModels
{
	public class CreditCardTokenTransportModel
	{
		public CreditCardTokenTransportModel() { }

		public CreditCardTokenTransportModel(string creditCardToken, DateTime? expirationDate, string address, string zipCodeCode)
		{
			TokenString = creditCardToken;
			Address = address;
			ZipCode = zipCodeCode;
			if (expirationDate.HasValue)
			{
				ExpirationMonth = expirationDate.Value.Month;
				ExpirationYear = expirationDate.Value.Year;
			}
		}

		/// <summary>
		/// DataAnnotations validation rejects a model whose token is missing.
		/// </summary>
		[Required]
		public string TokenString { get; set; }
		public int? ExpirationMonth { get; set; }
		public int? ExpirationYear { get; set; }
		public string Address { get; set; }
		public string ZipCode { get; set; }
	}
}
