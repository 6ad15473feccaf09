/*
 * Holds string keys that name individual features, such as game modes, match setup options,
 * notifications, printing and point of sale. Each constant's value is the same text as its own
 * name. Code can compare these keys as plain strings.
 */
namespace TalroDor.Web.Common {
    public sealed class FeatureComponent {
        /// <summary>
        /// The class has only constants, so callers use them through the type name. This
        /// constructor sets up nothing.
        /// </summary>
        public FeatureComponent() {}

        public const string BasicFeature = "BasicFeature";
        public const string SetupUnrankedGameModeMatch = "SetupUnrankedGameModeMatch";
        public const string MatchModeFeature = "MatchModeFeature";
        public const string MatchNotifications = "MatchNotifications";
        public const string MatchSetupGameModePageViewModelEnableOfflineAccess = "MatchSetupGameModePageViewModelEnableOfflineAccess";
        public const string ZombieMode = "ZombieMode";
        public const string MedicMode = "MedicMode";
        public const string PrintCompletedMatch = "PrintCompletedMatch";
        public const string SessionManagementPageViewModel = "SessionManagementPageViewModel";
        public const string SetupRankedCustomMatch = "SetupRankedCustomMatch";
        public const string SetupRankedGameModeMatch = "SetupRankedGameModeMatch";
        public const string EquipmentAssignmentPageViewModel = "EquipmentAssignmentPageViewModel";
        public const string HighVolumeFeature = "HighVolumeFeature";
        public const string TestFeature = "TestFeature";
        public const string ShootingGallery = "ShootingGallery";
        public const string PointOfSales = "PointOfSales";
    }
}
