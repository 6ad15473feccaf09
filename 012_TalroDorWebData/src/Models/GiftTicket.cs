/*
 * Entity for a ticket bundle bought through an order item and tied to a company. It holds a redeem
 * code, tickets issued and remaining, and purchaser contact details, with the Guid key and
 * LastUpdated set at construction.
 */
using TalroDor.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Helpers;

namespace TalroDor.Web.Data.Models
{
	public class GiftTicket
	{
		public const int RedeemCodeLength = 10;

		public GiftTicket()
		{
			LastUpdated = DateTime.UtcNow;
			Id = Guid.NewGuid();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("OrderItem")]
		public Guid OrderItemId { get; set; }
		public virtual OrderItem OrderItem { get; set; }

		[ForeignKey("Company")]
		public Guid CompanyId { get; set; }
		public virtual Company Company { get; set; }

		/// <summary>
		/// This property is get-only, so it can be assigned only in the constructor, where it is
		/// set to the creation time in UTC.
		/// </summary>
		public DateTime LastUpdated { get; }

		public string RedeemCode { get; set; }
		public int TicketsIssued { get; set; }
		public int TicketsRemaining { get; set; }
		public string PurchaserEmail { get; set; }
		public string BillingZipCode { get; set; }

		public void GenerateRedeemCode()
		{
			var redeemCodeGenerator = new UniqueCodeHelper(RedeemCodeLength);
			RedeemCode = redeemCodeGenerator.Generate();
		}
	}
}
