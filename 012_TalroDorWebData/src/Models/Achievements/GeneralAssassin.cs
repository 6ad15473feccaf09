/*
 * Awards a per-match achievement in any game mode to a player with zero deaths and at least ten
 * kills.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralAssassin : MatchPlayerAchievementBase
    {
        public GeneralAssassin(SessionMode sessionMode) : base(AchievementType.B4ck5t4bB4by, AchievementCategoryType.General, DisplayResources.GeneralAssassinDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // gameMode is ignored. A player with 10 kills and 0 deaths completes, while one with 9
            // kills does not.
            return matchPlayer.Deaths == 0 && matchPlayer.Kills >= 10;
        }
    }
}
