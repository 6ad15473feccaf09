/*
 * Holds the reservation data used by the reservation achievements, which read its facility id and
 * local session time.
 */
using System;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
	public class ReservationAchievementTransportModel
	{
		public int PlayerId { get; set; }
		public Guid FacilityId { get; set; }
		public string FacilityTimeZoneInfoId { get; set; }
		/// <summary>
		/// Looks the zone up by id on every access; a null id throws ArgumentNullException and an
		/// unknown one throws TimeZoneNotFoundException.
		/// </summary>
		public TimeZoneInfo FacilityTimeZoneInfo => TimeZoneInfo.FindSystemTimeZoneById(FacilityTimeZoneInfoId);
		public Guid FacilitySessionId { get; set; }
		public DateTime SessionDate { get; set; }
		/// <summary>
		/// Depends on the zone lookup above, so each read repeats that lookup.
		/// </summary>
		public DateTime SessionDateLocal => SessionDate.ConvertTimeFromUtcIgnoreDst(FacilityTimeZoneInfo);
		public bool HasPlayed { get; set; }
		public string GroupName { get; set; }
		public bool OnlineReservation { get; set; }
		public decimal TransactionAmount { get; set; }
		public int TransactionOwnerId { get; set; }
		public int ReservationQuantity { get; set; }
	}
}
