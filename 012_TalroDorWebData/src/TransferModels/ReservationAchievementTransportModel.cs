/*
 * Flat transfer model for a player's reservation at a facility session. Two computed properties
 * derive local time. FacilityTimeZoneInfo looks up the system time zone from the stored id on
 * every read. SessionDateLocal converts SessionDate from UTC into that zone through
 * ConvertTimeFromUtcIgnoreDst.
 */
namespace TalroDor.Web.Data.TransferModels
{
	using System;

	using PelbeNo.Common.Extensions;

	public class ReservationAchievementTransportModel
	{
		#region Public Properties

		public bool HasPlayed { get; set; }
		public Guid FacilityId { get; set; }
		public Guid FacilitySessionId { get; set; }
		public string FacilityTimeZoneInfoId { get; set; }
		public int PlayerId { get; set; }
		public DateTime SessionDate { get; set; }

		public string GroupName { get; set; }

		public bool OnlineReservation { get; set; }

		public decimal TransactionAmount { get; set; }

		public int TransactionOwnerId { get; set; }

		public int ReservationQuantity { get; set; }

		public TimeZoneInfo FacilityTimeZoneInfo
		{
			get
			{
				// FindSystemTimeZoneById throws when the id is null or not found on the machine,
				// and the lookup repeats on each access.
				return TimeZoneInfo.FindSystemTimeZoneById(this.FacilityTimeZoneInfoId);
			}
		}

		public DateTime SessionDateLocal
		{
			get
			{
				// Reads FacilityTimeZoneInfo, so it carries the same lookup and the same failure
				// cases.
				return this.SessionDate.ConvertTimeFromUtcIgnoreDst(this.FacilityTimeZoneInfo);
			}
		}

		#endregion
	}
}
