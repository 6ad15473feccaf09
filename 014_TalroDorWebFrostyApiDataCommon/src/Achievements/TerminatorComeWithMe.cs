/*
 * Grants the come-with-me achievement for finishing a Terminator match without dying; the result
 * of the match is not checked.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TerminatorComeWithMe : MatchPlayerAchievementBase
    {
        /// <summary>
        /// The session mode is passed to the base but does not change the type, the Coop category,
        /// the description or the match-played type.
        /// </summary>
        public TerminatorComeWithMe (SessionMode sessionMode)
            : base   (
                        AchievementType.TerminatorComeWithMe,
                        AchievementCategoryType.Coop,
                        DisplayResources.TerminatorComeWithMeDescription,
                        10,
                        AchievementType.TerminatorMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return GameModeType.Terminator.Equals(gameMode) && value.Deaths.Equals(0);
        }
    }
}
