/*
 * Met when a player's records show Rush wins in at least two different facility sessions.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class RushUndefeated : MatchPlayerCollectionAchievement
        {
        #region Constructors ...

        public RushUndefeated(SessionMode sessionMode) : base(AchievementType.RushUndefeated, AchievementCategoryType.Rush, DisplayResources.RushUndefeatedDescription, 10, AchievementType.RushActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Rush || playerMatches == null)
                return false;

            // Winning Rush records are grouped by FacilitySessionId, so several wins in one
            // session collapse into one group.
            var groupedSessions = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Rush && p.Winner).GroupBy(m => m.MatchTeam.Match.FacilitySessionId).ToList();
                        
            // Example: three wins all in session A make one group and give false; one win in A and
            // one in B make two groups and give true.
            return groupedSessions.Count >= 2;
            }
        }
    }
