/*
 * Checks one Rush match record for at least three head hits, counted from its match events.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class RushThreesACrowd : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public RushThreesACrowd(SessionMode sessionMode) : base(AchievementType.RushThreesACrowd, AchievementCategoryType.Rush, DisplayResources.RushThreesACrowdDescription, 10, AchievementType.RushActivated, sessionMode)
            {
            }
        #endregion
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Rush)
                return false;

            // Only events of type MatchEventHitEquipmentTransportModel are counted, and only those
            // whose HitLocation is Head; OfType skips every other event type.
            int headshots = value.MatchEvents.OfType<MatchEventHitEquipmentTransportModel>().Count(x => x.HitLocation == DeviceHitLocation.Head);

            // Example: two head hits give false, three give true.
            return headshots >= 3;
            }
        }
    }
