/*
 * Completes on a match that the player finished as top player during a 27-hour span. The span
 * starts at the Star Wars Day DateTime from HolidayUtilities for the year of the match's local
 * session. It sits in the Holidays category but works from match data rather than reservations.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralJediMaster : MatchPlayerAchievementBase
    {
        public GeneralJediMaster(SessionMode sessionMode) : base(AchievementType.GeneralJediMaster, AchievementCategoryType.Holidays, DisplayResources.GeneralJediMasterDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            var matchDateTime = matchPlayer.MatchTeam.Match.SessionDateLocal;
            var starwarsDay = HolidayUtilities.GetStarWarsDay(matchDateTime.Year);
            // Both ends are inclusive. For example, if that day's DateTime is midnight, matches up
            // to 03:00 the next day still count.
            var endHour = starwarsDay.AddHours(27);
            return matchPlayer.TopPlayerFinish && matchDateTime >= starwarsDay && matchDateTime <= endHour;
        }
    }
}
