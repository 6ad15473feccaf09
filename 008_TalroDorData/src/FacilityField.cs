/*
 * Names a custom field for a facility; a new one gets a fresh Guid and FacilityId starts as
 * Guid.Empty until assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
	public class FacilityField : IFacilityField
	{
		public FacilityField()
		{
			Id = Guid.NewGuid();
			FacilityId = Guid.Empty;
		}

		[Key]
		public Guid Id { get; set; }
		public Guid FacilityId { get; set; }
		public string Name { get; set; }
	}
}
