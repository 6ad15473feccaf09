/*
 * Met by a winning record, evaluated in Infected mode, whose match lasted one minute or less.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SafeCrackerFreakyFast : MatchPlayerAchievementBase
    {
        #region Constructors ...

        public SafeCrackerFreakyFast(SessionMode sessionMode) : base(AchievementType.SafeCrackerFreakyFast, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerFreakyFastDescription, 10, AchievementType.SafeCrackerActivated, sessionMode)
        {
        }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Infected)
            {
                return false;
            }
                      
            // ActualDuration is read as ticks of 100 nanoseconds; example: 600,000,000 ticks is 60
            // seconds, TotalMinutes 1.0, which passes, while one more tick fails. Winner is tested
            // first, so duration is only read for wins.
            return matchPlayer.Winner && TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalMinutes <= 1;
        }
    }
}
