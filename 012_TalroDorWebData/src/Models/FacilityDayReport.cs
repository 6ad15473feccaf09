/*
 * Entity for one user's end-of-day report on a facility. It holds a Guid key created at
 * construction, links to the facility and the user, and records a start and end time. The Summary
 * text is marked RequiredLocalized, and a Committed flag is kept alongside it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
	public class FacilityDayReport
	{
		public FacilityDayReport()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("Facility")]
		public Guid FacilityId { get; set; }
		public virtual Facility Facility { get; set; }

		[ForeignKey("User")]
		public int UserId { get; set; }
		public virtual User User { get; set; }

		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }

		[RequiredLocalized]
		public string Summary { get; set; }

		public bool Committed { get; set; }
	}
}
