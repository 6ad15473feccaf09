/*
 * Met by any single winning Rush match record.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class RushVictory : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public RushVictory(SessionMode sessionMode) : base(AchievementType.RushVictory, AchievementCategoryType.Rush, DisplayResources.RushVictoryDescription, 10, AchievementType.RushActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
            {
            // A record from another mode fails here even if it is a win, so Winner is read only in
            // Rush evaluations.
            if (gameMode != GameModeType.Rush)
                return false;

            // The result is exactly the record's Winner flag.
            return matchPlayer.Winner;
            }

        }
    }
