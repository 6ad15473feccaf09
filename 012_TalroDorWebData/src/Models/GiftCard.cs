/*
 * Entity for a gift card bought through an order item and tied to a company. It tracks the
 * currency, the starting and current value, the redeem and promotion codes, and the recipient,
 * delivery and purchaser details. LastUpdated and the Guid key are set at construction.
 * GenerateRedeemCode fills RedeemCode using the digital length, and RedeemCodeFormatted splits
 * codes of either known length into three dash-separated groups.
 */
using TalroDor.Common.Enums;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Helpers;

namespace TalroDor.Web.Data.Models
{
	public class GiftCard
	{
		/// <summary>
		/// These two lengths are the only ones RedeemCodeFormatted splits into groups.
		/// </summary>
		public const int RedeemCodePhysicalCardLength = 12;
		public const int RedeemCodeDigitalLength = 15;

		public GiftCard()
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

		public CurrencyType CurrencyType { get; set; }
		public decimal StartingValue { get; set; }
		public decimal CurrentValue { get; set; }

		public string RedeemCode { get; set; }
		public string PromotionCode { get; set; }

		/// <summary>
		/// A 15-character code becomes three groups of five, so "123451234512345" becomes
		/// "12345-12345-12345". A 12-character code becomes three groups of four. Null, empty and
		/// other lengths are returned unchanged.
		/// </summary>
		public string RedeemCodeFormatted
		{
			get
			{
				if (string.IsNullOrEmpty(RedeemCode))
				{
					return RedeemCode;
				}

				if (RedeemCode.Length == RedeemCodeDigitalLength)
				{
					//LLLL-LLLL-LLLL (L = 5 numbers, from 0-9)
					return RedeemCode.Substring(0, 5) + "-" + RedeemCode.Substring(5, 5) + "-" + RedeemCode.Substring(10, 5);
				}
				else if (RedeemCode.Length == RedeemCodePhysicalCardLength)
				{
					//LLLL-LLLL-LLLL (L = 4 numbers, from 0-9)
					return RedeemCode.Substring(0, 4) + "-" + RedeemCode.Substring(4, 4) + "-" + RedeemCode.Substring(8, 4);
				}

				return RedeemCode;
			}
		}

		public string RecipientName { get; set; }
		public GiftCardDeliveryType DeliveryType { get; set; }
		public string DeliveryEmail { get; set; }
		public string DeliveryAddressName { get; set; }
		public string DeliveryAddressLine1 { get; set; }
		public string DeliveryAddressLine2 { get; set; }
		public string DeliveryCity { get; set; }
		public string DeliveryState { get; set; }
		public string DeliveryZipCode { get; set; }
		public string PurchaserName { get; set; }
		public string PurchaserEmail { get; set; }
		public string PurchaserMessage { get; set; }
		public DateTime LastUpdated { get; set; }

		/// <summary>
		/// Always passes the digital length to the helper, so generated codes are formatted as
		/// groups of five.
		/// </summary>
		public void GenerateRedeemCode()
		{
			var redeemCodeGenerator = new UniqueCodeHelper(RedeemCodeDigitalLength);
			RedeemCode = redeemCodeGenerator.Generate();
		}
	}
}
