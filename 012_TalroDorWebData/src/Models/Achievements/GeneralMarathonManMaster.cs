/*
 * Tracks a general achievement that completes once a player has played in at least 100
 * reservations. Only reservations with HasPlayed set are counted, and both the completion check
 * and the progress update use that same count. The type is fixed and not switched by session mode,
 * and no parent is given.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class GeneralMarathonManMaster : ReservationProgressCollectionAchievement
	{
		public GeneralMarathonManMaster(SessionMode sessionMode)
			: base(AchievementType.GeneralMarathonMan, AchievementCategoryType.General,
			DisplayResources.GeneralMarathonManMasterDescription, 10, null,
			0, 100, sessionMode) { }

		public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode, int playerId)
		{
			return GetPlayedSessionCount(playerReservations) >= 100;
		}

		public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)
		{
			CurrentValue = GetPlayedSessionCount(playerReservations);
		}

		/// <summary>
		/// Example: five reservations with three marked HasPlayed give 3, so CurrentValue becomes 3
		/// and the achievement stays incomplete.
		/// </summary>
		private static int GetPlayedSessionCount(IEnumerable<ReservationAchievementTransportModel> playerReservations)
		{
			return playerReservations.Count(x => x.HasPlayed);
		}
	}
}
