/*
 * Entity recording a timestamped message about an inventory item and the user who owns that entry,
 * with a Guid key created at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace TalroDor.Web.Data.Models
{
	public class InventoryItemLog
	{
		public InventoryItemLog()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("InventoryItem")]
		public Guid InventoryItemId { get; set; }
		public virtual InventoryItem InventoryItem { get; set; }

		[ForeignKey("Owner")]
		public int OwnerId { get; set; }
		public virtual User Owner { get; set; }

		public string Message { get; set; }
		public DateTime OccuredOn { get; set; }
	}
}
