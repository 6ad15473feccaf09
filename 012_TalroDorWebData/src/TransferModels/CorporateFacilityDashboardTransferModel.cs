/*
 * Gathers one facility's dashboard inputs, which are operational, game-mode, survey, financial and
 * membership metrics for a date range, into a read-only object. All values are fixed at
 * construction. The survey summaries and break-even figure are computed on each read. Survey-based
 * strings return null when there are no surveys, so an empty state can be told apart from a zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
	public class CorporateFacilityDashboardTransferModel
	{
		public CorporateFacilityDashboardTransferModel(Facility facility, DateTime facilityStartDateTime, DateTime facilityEndDateTime, IEnumerable<OperationalDashboardTransportModel> operationalMetrics, IEnumerable<GameModeTypeCountTransportModel> gameModeMetrics, IEnumerable<FacilitySessionSummaryPlayerSurvey> facilitySessionSummaryPlayerSurveys, FinancialDashboardTransportModel financialDashboardTransportModel, PlayerMembershipDashboardTransportModel membershipDashboardTransportModel, DateTime startDateTime, DateTime endDateTime)
		{
			Facility = facility;
			FacilityStartDateTime = facilityStartDateTime;
			FacilityEndDateTime = facilityEndDateTime;
			OperationalMetrics = operationalMetrics;
			GameModeMetrics = gameModeMetrics;
			FacilitySessionSummaryPlayerSurveys = facilitySessionSummaryPlayerSurveys;
			FinancialDashboardTransportModel = financialDashboardTransportModel;
			MembershipDashboardTransportModel = membershipDashboardTransportModel;
			StartDateTime = startDateTime;
			EndDateTime = endDateTime;
			// The name is copied now, so facility must not be null.
			FacilityName = facility.Name;
		}

		public DateTime EndDateTime { get; }

		public Facility Facility { get; }

		public DateTime FacilityEndDateTime { get; }

		public string FacilityName { get; }

		public IEnumerable<FacilitySessionSummaryPlayerSurvey> FacilitySessionSummaryPlayerSurveys { get; }

		public DateTime FacilityStartDateTime { get; }

		public FinancialDashboardTransportModel FinancialDashboardTransportModel { get; }

		public PlayerMembershipDashboardTransportModel MembershipDashboardTransportModel { get; }

		public IEnumerable<GameModeTypeCountTransportModel> GameModeMetrics { get; }

		/// <summary>
		/// Returns null with no surveys. Otherwise it returns the negative-answer total as an
		/// invariant-culture string.
		/// </summary>
		public string NegativeFacilitySessionSummaryPlayerSurveysCount
		{
			get
			{
				if (FacilitySessionSummaryPlayerSurveys.Any() == false)
				{
					return null;
				}

				var totalCount = TotalSumAnswersAtOrBelowNegativeAnswerThreshold;

				return totalCount.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// This gives 0 when there are no surveys, rather than null.
		/// </summary>
		public int TotalSumAnswersAtOrBelowNegativeAnswerThreshold
		{
			get
			{
				if (FacilitySessionSummaryPlayerSurveys.Any() == false)
				{
					return 0;
				}

				var totalCount = FacilitySessionSummaryPlayerSurveys.Sum(x => x.CountAnswersAtOrBelowNegativeAnswerThreshold);

				return totalCount;
			}
		}

		public IEnumerable<OperationalDashboardTransportModel> OperationalMetrics { get; }

		/// <summary>
		/// Returns the average recommend value to two decimals in the current culture's number
		/// format, or null when there are no surveys.
		/// </summary>
		public string RecommendFacilitySessionSummaryPlayerSurveysCount
		{
			get
			{
				if (FacilitySessionSummaryPlayerSurveys.Any() == false)
				{
					return null;
				}

				var averageRecommendValue = FacilitySessionSummaryPlayerSurveys.Average(x => x.RecommendValue);

				return averageRecommendValue.ToString("N2");
			}
		}

		public DateTime StartDateTime { get; }

		/// <summary>
		/// The facility's break-even amount is scaled by the number of weeks in the facility
		/// window, counting any started week as a full one. For example, a 10-day window gives 2
		/// weeks. A zero or negative span still counts as 1 week.
		/// </summary>
		public decimal BreakEven
		{
			get
			{
				var timeSpan = FacilityEndDateTime - FacilityStartDateTime;
				var totalWeeks = (int)Math.Ceiling(timeSpan.TotalDays / 7);
				totalWeeks = Math.Max(totalWeeks, 1);
				return Facility.BreakEven * totalWeeks;
			}
		}

		/// <summary>
		/// This is formatted as currency in the current culture.
		/// </summary>
		public string BreakEvenDisplay => BreakEven.ToString("C2");
	}
}
