/*
 * Grants a personal achievement, worth a literal 10 points, for a reservation at one fixed
 * facility whose local session time falls within a fixed window. The constructor picks the solo or
 * the regular achievement type from the session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Achievements;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class GeneralSolrotra10YearAnniversary : ReservationAchievement
	{
		public GeneralSolrotra10YearAnniversary(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralSolrotra10YearAnniversarySolo : AchievementType.GeneralSolrotra10YearAnniversary, AchievementCategoryType.Personal, DisplayResources.GeneralSolrotra10YearAnniversaryDescription, 10, default(AchievementType?), sessionMode) { }

		private static readonly Guid FacilityId = new Guid("59AC5EA4-1578-421A-81B5-3896850E190E");

		public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
		{
			DateTime start = new DateTime(2023,06,22);
			DateTime end = new DateTime(2023, 07, 31, 23, 59, 59);
			// Both bounds are inclusive, and the end is set to the last second of its day, so a
			// session at any time on the final day still counts.
			return value.FacilityId == FacilityId && value.SessionDateLocal >= start && value.SessionDateLocal <= end;
		}
	}
}
