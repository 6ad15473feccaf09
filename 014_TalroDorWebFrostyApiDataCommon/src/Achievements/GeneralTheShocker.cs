/*
 * Completes for a match player who was hit at least once and whose devices include one of the
 * primary type.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralTheShocker : MatchPlayerAchievementBase
    {
        public GeneralTheShocker(SessionMode sessionMode)
            : base(AchievementType.GeneralTheShocker,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralTheShockerDescription,
                10,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Both conditions come from this player's own record. A TimesHit of zero fails
            // whatever the devices are, and an empty device list fails whatever the hits are.
            return value.TimesHit > 0
                && value.MatchPlayerDevices.Any(x => x.DeviceType == DeviceType.Primary);
        }
    }
}
