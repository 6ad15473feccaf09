/*
 * Names the feature components a license can enable, as string constants spelled exactly like
 * their names. CombatLicense.Contains looks these strings up in FeatureComponentCollection with
 * ordinal, case-sensitive equality, so "ZombieMode" matches only an identical entry. Changing a
 * constant's value stops it matching entries written with the old value.
 */
namespace TalroDor.Common
{
    /// <summary>
    /// Holds only const fields, so members are read as FeatureComponent.X and the values are
    /// compiled into any calling code; nothing needs an instance.
    /// </summary>
    public sealed class FeatureComponent
    {
        public const string BasicFeature = "BasicFeature";
        public const string SetupUnrankedGameModeMatch = "SetupUnrankedGameModeMatch";
        public const string MatchModeFeature = "MatchModeFeature";
        public const string MatchNotifications = "MatchNotifications";
        public const string MatchSetupGameModePageViewModelEnableOfflineAccess = "MatchSetupGameModePageViewModelEnableOfflineAccess";
        public const string ZombieMode = "ZombieMode";
        public const string MedicMode = "MedicMode";
        public const string PrintCompletedMatch = "PrintCompletedMatch";
        public const string SessionManagementUnrankedPageViewModel = "SessionManagementUnrankedPageViewModel";
        public const string EquipmentAssignmentPageViewModel = "EquipmentAssignmentPageViewModel";
        public const string Shows = "Shows";
        public const string SessionManagementPageViewModel = "SessionManagementPageViewModel";
        public const string SetupRankedCustomMatch = "SetupRankedCustomMatch";
        public const string SetupRankedGameModeMatch = "SetupRankedGameModeMatch";
        public const string HighVolumeFeature = "HighVolumeFeature";
        public const string TestFeature = "TestFeature";
        public const string PointOfSales = "PointOfSales";
        public const string MembershipSystem = "MembershipSystem";
        public const string AutomatedIce = "AutomatedIce";
        public const string AutomaticEmails = "AutomaticEmails";
        public const string SurveyProcessing = "SurveyProcessing";
        public const string DayReporting = "DayReporting";
        public const string AutomatedMarketing = "AutomatedMarketing";
        public const string GunAnnouncer = "GunAnnouncer";
        public const string API = "API";
        public const string MarketingSharedDrive = "MarketingSharedDrive";
        public const string TheatreOfOperations = "TheatreOfOperations";
        public const string TrainingModule = "TrainingModule";
    }
}
