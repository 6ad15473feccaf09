/*
 * Decides an achievement from a player's set of match records: it is met in a Rush evaluation when
 * any Rush record shows zero kills and at least one ShotsHitRushCaptures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class RushPeaShooter : MatchPlayerCollectionAchievement
        {
        #region Constructors ...

        public RushPeaShooter(SessionMode sessionMode) : base(AchievementType.RushPeaShooter, AchievementCategoryType.Rush, DisplayResources.RushPeaShooterDescription, 10, AchievementType.RushActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
            {
            // A null set, or any mode other than Rush, returns false before the query runs.
            if (gameMode != GameModeType.Rush || playerMatches == null)
                return false;

            // Records are filtered on each match's own mode as well as the gameMode argument, then
            // grouped by FacilitySessionId.
            List<IGrouping<Guid, MatchPlayerTransportModel>> groupedSessions = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Rush && p.Kills == 0).GroupBy(m => m.MatchTeam.Match.FacilitySessionId).ToList();

            // True as soon as one zero-kill record in any session has a capture hit; an empty
            // filtered set gives false.
            return groupedSessions.Any(x => x.Any(m => m.ShotsHitRushCaptures >= 1));
            }
        }
    }
