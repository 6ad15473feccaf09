/*
 * Entity for a company's inventory category. Its Guid key is created at construction, its type
 * defaults to FixedPrice, and removal is marked with IsDeleted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
	public class InventoryCategory
	{
		public InventoryCategory()
		{
			Id = Guid.NewGuid();
			Type = InventoryCategoryType.FixedPrice;
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("Company")]
		public Guid CompanyId { get; set; }
		public virtual Company Company { get; set; }

		public string Name { get; set; }
		public InventoryCategoryType Type { get; set; }
		public bool IsDeleted { get; set; }
	}
}
