/*
 * Declares achievement lookups for one player, each filtered by a SessionMode: the latest
 * achievement, progress across achievements, and completed achievements between two dates grouped
 * per session into timeline transfer models.
 */
namespace TalroDor.Web.Data.Services
{
    using System;
    using System.Collections.Generic;

    using FrostyApiAchievements = TalroDor.Web.FrostyApi.Data.Common.Achievements;

    using PelbeNo.Common.Enums;

    using TalroDor.Web.Data.TransferModels;



    public interface IAchievementService
    {
        // get latest achievements

        FrostyApiAchievements.IAchievement GetLatestAchievement(int playerId, SessionMode sessionMode);


        // get unlocked achievements

        IEnumerable<FrostyApiAchievements.IAchievement> GetPlayerAchievementProgress(int playerId, SessionMode sessionMode);


        // get completed achievements within date range

        IEnumerable<TimelineSessionAchievementTransferModel> GetCompletedAchievementsWithinDateRangeGroupedBySession(int playerId, DateTime beginDate, DateTime endDate, SessionMode sessionMode);
    }

}
