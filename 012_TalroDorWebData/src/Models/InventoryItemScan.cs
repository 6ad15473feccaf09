/*
 * Entity recording a scan of an inventory item, with its SKU, UPC and quantity, under a Guid key
 * created at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace TalroDor.Web.Data.Models
{
	public class InventoryItemScan
	{
		public InventoryItemScan()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("InventoryItem")]
		public Guid InventoryItemId { get; set; }
		public virtual InventoryItem InventoryItem { get; set; }

		public string Sku { get; set; }
		public int Upc { get; set; }
		public int Quantity { get; set; }
	}
}
