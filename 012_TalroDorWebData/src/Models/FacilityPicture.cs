/*
 * Entity storing one picture string for a facility.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace TalroDor.Web.Data.Models
{
	public class FacilityPicture
	{
		/// <summary>
		/// FacilityId is the whole primary key, so each facility can have at most one
		/// FacilityPicture row.
		/// </summary>
		[Key, Column(Order = 0), ForeignKey("Facility")]
		public Guid FacilityId { get; set; }
		public virtual Facility Facility { get; set; }
		
		public string Picture { get; set; }
	}
}
