/*
 * An inventory item owned by a user and placed in a category. InventoryItemFacility links the item
 * to a facility with that facility's price and taxable flag. ToDisplay and IsValidFor look up
 * these links by facility id, and GetTax works out tax for one link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models
{
	public class InventoryItem
	{
		public InventoryItem()
		{
			Id = Guid.NewGuid();
			// The collection is started empty so that ToDisplay and IsValidFor can be called on a
			// new item without a null check.
			InventoryItemFacilities = new List<InventoryItemFacility>();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		#region Categorization

		[ForeignKey("InventoryCategory")]
		public Guid InventoryCategoryId { get; set; }
		public virtual InventoryCategory InventoryCategory { get; set; }

		[ForeignKey("Owner")]
		public int OwnerId { get; set; }
		public virtual User Owner { get; set; }

		#endregion

		public string Name { get; set; }

		/// <summary>
		/// This hypothetical number is stored for the viewer. This can be when the advisor is doing a count to ensure nothing is missed
		/// </summary>
		public int InventoryQuantity { get; set; }

		public bool Inventoried { get; set; }
		public bool IsDeleted { get; set; }

		public bool AllowCustomPrice { get; set; }

		public virtual ICollection<InventoryItemFacility> InventoryItemFacilities
		{
			get;
			set;
		}

		/// <summary>
		/// Uses the first link for the facility. For example, a price of 12.5 shows as Name, " - ",
		/// the currency symbol and then "12.50". With no link, it shows " - NO PRICE".
		/// </summary>
		public string ToDisplay(Guid facilityId, CurrencyType currencyType)
		{
			var inventoryItemFacility = InventoryItemFacilities.FirstOrDefault(x => x.FacilityId == facilityId);

			if (inventoryItemFacility == null)
			{
				return Name + " - NO PRICE";
			}

			return string.Format("{0} - {1}{2:F2}", Name, CurrencyHelper.ToSymbol(currencyType), inventoryItemFacility.Price);
		}

		public bool IsValidFor(Guid facilityId)
		{
			return InventoryItemFacilities.Any(x => x.FacilityId == facilityId);
		}
	}

	public class InventoryItemFacility
	{
		/// <summary>
		/// The key is the pair of item and facility ids, so each item has at most one price per
		/// facility.
		/// </summary>
		[Key, Column(Order = 1), ForeignKey("InventoryItem")]
		public Guid InventoryItemId { get; set; }
		public virtual InventoryItem InventoryItem { get; set; }

		[Key, Column(Order = 2), ForeignKey("Facility")]
		public Guid FacilityId { get; set; }
		public virtual Facility Facility { get; set; }

		public decimal Price { get; set; }
		public bool Taxable { get; set; }

		/// <summary>
		/// A facility passed in takes priority over the navigation property, and a missing tax
		/// value counts as 0. For example, a tax of 0.08, a price of 10 and a quantity of 3 give
		/// 2.40. Items that are not taxable always give 0.
		/// </summary>
		public decimal GetTax(Facility facility = null, int quantity = 1)
		{
			if(!Taxable)
			{
				return 0;
			}

			return (facility?.Tax ?? Facility?.Tax ?? 0) * Price * quantity;
		}
	}
}
