/*
 * Awards a holiday reservation achievement when the session's local date falls on 14 February. The
 * Tactical or Pulse type is chosen by session mode.
 */
using TalroDor.Web.Data.TransferModels;
using System;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralBeMyValentine : ReservationAchievement
    {
        public GeneralBeMyValentine(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BeMyValentine : AchievementType.PulseBeMyValentine, AchievementCategoryType.Holiday, DisplayResources.GeneralBeMyValentineTitle, 10, null, sessionMode)
        { }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            if (reservation == null)
                return false;

            var holidayDate = reservation.SessionDateLocal;
            // The target date takes the session's own year, so the check matches 14 February in
            // any year. Building it never fails because that day exists in every year.
            var currentDate = new DateTime(holidayDate.Year, 02, 14);

            return holidayDate.Month == currentDate.Month && holidayDate.Day == currentDate.Day;
        }
    }
}
