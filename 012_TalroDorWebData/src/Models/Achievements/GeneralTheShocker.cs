/*
 * Match achievement, worth 10, completed when the player was hit at least once and a Baton is
 * among the player's match devices. The General type is used in every session mode.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralTheShocker : MatchPlayerAchievementBase
    {
        public GeneralTheShocker(SessionMode sessionMode)
            : base(AchievementType.GeneralTheShocker, AchievementCategoryType.Chasing, DisplayResources.GeneralTheShockerDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Both conditions must hold. MatchPlayerDevices must not be null, because Any is
            // called on it directly.
            return value.TimesHit > 0 && value.MatchPlayerDevices.Any(x => x.DeviceType == DeviceType.Baton);
        }
    }
}
