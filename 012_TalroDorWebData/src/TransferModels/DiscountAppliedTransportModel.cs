/*
 * Records a discount applied to some quantity of items, with the discount's id, type and covered
 * player ids. TotalDiscount is recomputed from the quantity on each read. Removing a covered
 * player therefore also lowers the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
	public class DiscountAppliedTransportModel
	{
		public DiscountAppliedTransportModel() { }

		public DiscountAppliedTransportModel(string description, decimal itemDiscount, int quantity, Guid discountId, DiscountType discountType, IEnumerable<int> appliedPlayerIds = null)
		{
			Description = description;
			ItemDiscount = itemDiscount;
			AppliedPlayerIds = appliedPlayerIds?.ToList() ?? new List<int>();
			Quantity = quantity;
			DiscountId = discountId;
			DiscountType = discountType;
		}

		public string Description { get; set; }
		public List<int> AppliedPlayerIds { get; set; }
		public int Quantity { get; set; }
		public decimal ItemDiscount { get; set; }
		public decimal TotalDiscount => Quantity * ItemDiscount;
		public Guid DiscountId { get; set; }
		public DiscountType DiscountType { get; set; }
		/// <summary>
		/// Quantity drops only when the id was present. List.Remove takes out the first match only.
		/// For example, ids [1,2] with quantity 2 become [1] with quantity 1 after removing 2, and
		/// removing 3 changes nothing.
		/// </summary>
		public void RemovePlayerId(int playerId)
		{
			if (AppliedPlayerIds.Contains(playerId) == false)
			{
				return;
			}
			AppliedPlayerIds.Remove(playerId);
			Quantity--;
		}

		/// <summary>
		/// Returns true if any covered player is still among the remaining ids.
		/// </summary>
		public bool ContainsPlayer(List<int> playerIdsRemaining)
		{
            return AppliedPlayerIds.Where(playerIdsRemaining.Contains).Any();
		}
	}
}
