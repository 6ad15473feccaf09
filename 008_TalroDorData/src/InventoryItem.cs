/*
 * Stores an inventory item under a category and owner, with its quantity, tracking and deletion
 * flags, whether a custom price is allowed, and its per-facility links. Unlike most entities here
 * it has no constructor, so Id is not generated and stays the default Guid until assigned.
 */
using TalroDor.Web.Common.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
	public class InventoryItem
	{
		[Key, ScaffoldColumn(false)]
		public Guid Id { get; set; }


		[ForeignKey(nameof(InventoryCategory))]
		public Guid InventoryCategoryId { get; set; }


		public virtual InventoryCategory InventoryCategory { get; set; }
		public int OwnerId { get; set; }
		[RequiredLocalized]
		public string Name { get; set; }
		public int InventoryQuantity { get; set; }		
		public bool Inventoried { get; set; }
		public bool IsDeleted { get; set; }		
		public bool AllowCustomPrice { get; set; }       

		#region Virtual properties

		public virtual ICollection<InventoryItemFacility> InventoryItemFacilities { get; set; }

        #endregion Virtual properties

    }
}
