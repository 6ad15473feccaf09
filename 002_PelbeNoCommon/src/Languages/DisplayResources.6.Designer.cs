namespace PelbeNo.Common.Languages {
    public partial class DisplayResources {
        
        public static string ExternalPOS {
            get {
                return ResourceManager.GetString("ExternalPOS", resourceCulture);
            }
        }
        
        public static string Extra {
            get {
                return ResourceManager.GetString("Extra", resourceCulture);
            }
        }
        
        public static string ExtraDeviceLoadCount {
            get {
                return ResourceManager.GetString("ExtraDeviceLoadCount", resourceCulture);
            }
        }
        
        public static string ExtraDeviceLoadCountDescription {
            get {
                return ResourceManager.GetString("ExtraDeviceLoadCountDescription", resourceCulture);
            }
        }
        
        public static string FacebookOrYouTube {
            get {
                return ResourceManager.GetString("FacebookOrYouTube", resourceCulture);
            }
        }
        
        public static string Facilities {
            get {
                return ResourceManager.GetString("Facilities", resourceCulture);
            }
        }
        
        public static string Facility {
            get {
                return ResourceManager.GetString("Facility", resourceCulture);
            }
        }
        
        public static string FacilityField {
            get {
                return ResourceManager.GetString("FacilityField", resourceCulture);
            }
        }
        
        public static string FacilityGuestList {
            get {
                return ResourceManager.GetString("FacilityGuestList", resourceCulture);
            }
        }
        
        public static string FacilityLeaderboardCreatedSuccessfully {
            get {
                return ResourceManager.GetString("FacilityLeaderboardCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string FacilityLeaderboardUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("FacilityLeaderboardUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string FacilityLicense {
            get {
                return ResourceManager.GetString("FacilityLicense", resourceCulture);
            }
        }
        
        public static string FacilityLicenseRequestEmailSubject {
            get {
                return ResourceManager.GetString("FacilityLicenseRequestEmailSubject", resourceCulture);
            }
        }
        
        public static string FacilityLicenses {
            get {
                return ResourceManager.GetString("FacilityLicenses", resourceCulture);
            }
        }
        
        public static string FacilityManagerList {
            get {
                return ResourceManager.GetString("FacilityManagerList", resourceCulture);
            }
        }
        
        public static string FacilityName {
            get {
                return ResourceManager.GetString("FacilityName", resourceCulture);
            }
        }
        
        public static string FacilityReservations {
            get {
                return ResourceManager.GetString("FacilityReservations", resourceCulture);
            }
        }
        
        public static string FacilitySessionType {
            get {
                return ResourceManager.GetString("FacilitySessionType", resourceCulture);
            }
        }
        
        public static string FacilitySessionTypeCreatedSuccessfully {
            get {
                return ResourceManager.GetString("FacilitySessionTypeCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string FacilitySessionTypes {
            get {
                return ResourceManager.GetString("FacilitySessionTypes", resourceCulture);
            }
        }
        
        public static string FacilitySessionTypeUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("FacilitySessionTypeUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string FacilityUser {
            get {
                return ResourceManager.GetString("FacilityUser", resourceCulture);
            }
        }
        
        public static string FacilityUserList {
            get {
                return ResourceManager.GetString("FacilityUserList", resourceCulture);
            }
        }
        
        public static string FacilityUsers {
            get {
                return ResourceManager.GetString("FacilityUsers", resourceCulture);
            }
        }
        
        public static string FacilityWaiver {
            get {
                return ResourceManager.GetString("FacilityWaiver", resourceCulture);
            }
        }
        
        public static string FacilityWaivers {
            get {
                return ResourceManager.GetString("FacilityWaivers", resourceCulture);
            }
        }
        
        public static string FacilityWaiverSuccessfullyCreated {
            get {
                return ResourceManager.GetString("FacilityWaiverSuccessfullyCreated", resourceCulture);
            }
        }
        
        public static string FacilityWaiverSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("FacilityWaiverSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string Factory {
            get {
                return ResourceManager.GetString("Factory", resourceCulture);
            }
        }
        
        public static string FactoryDefaults {
            get {
                return ResourceManager.GetString("FactoryDefaults", resourceCulture);
            }
        }
        
        public static string FailedToConnectToServer {
            get {
                return ResourceManager.GetString("FailedToConnectToServer", resourceCulture);
            }
        }
        
        public static string FailedToRefundTransaction {
            get {
                return ResourceManager.GetString("FailedToRefundTransaction", resourceCulture);
            }
        }
        
        public static string FailedToRefundTransactionUnknownError {
            get {
                return ResourceManager.GetString("FailedToRefundTransactionUnknownError", resourceCulture);
            }
        }
        
        public static string FailureToSend {
            get {
                return ResourceManager.GetString("FailureToSend", resourceCulture);
            }
        }
        
        public static string Family {
            get {
                return ResourceManager.GetString("Family", resourceCulture);
            }
        }
        
        public static string Far {
            get {
                return ResourceManager.GetString("Far", resourceCulture);
            }
        }
        
        public static string Features {
            get {
                return ResourceManager.GetString("Features", resourceCulture);
            }
        }
        
        public static string Febuary {
            get {
                return ResourceManager.GetString("Febuary", resourceCulture);
            }
        }
        
        public static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        public static string Field {
            get {
                return ResourceManager.GetString("Field", resourceCulture);
            }
        }
        
        public static string FieldCreatedSucessfully {
            get {
                return ResourceManager.GetString("FieldCreatedSucessfully", resourceCulture);
            }
        }
        
        public static string FieldName {
            get {
                return ResourceManager.GetString("FieldName", resourceCulture);
            }
        }
        
        public static string Fields {
            get {
                return ResourceManager.GetString("Fields", resourceCulture);
            }
        }
        
        public static string FileTooLarge {
            get {
                return ResourceManager.GetString("FileTooLarge", resourceCulture);
            }
        }
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        public static string Finalize {
            get {
                return ResourceManager.GetString("Finalize", resourceCulture);
            }
        }
        
        public static string FinalizeReservation {
            get {
                return ResourceManager.GetString("FinalizeReservation", resourceCulture);
            }
        }
        
        public static string FinalizeReservationAtLocation {
            get {
                return ResourceManager.GetString("FinalizeReservationAtLocation", resourceCulture);
            }
        }
        
        public static string FinalizingMission {
            get {
                return ResourceManager.GetString("FinalizingMission", resourceCulture);
            }
        }
        
        public static string FinalScore {
            get {
                return ResourceManager.GetString("FinalScore", resourceCulture);
            }
        }
        
        public static string Financial {
            get {
                return ResourceManager.GetString("Financial", resourceCulture);
            }
        }
        
        public static string FinancialDashboard {
            get {
                return ResourceManager.GetString("FinancialDashboard", resourceCulture);
            }
        }
        
        public static string Financials {
            get {
                return ResourceManager.GetString("Financials", resourceCulture);
            }
        }
        
        public static string FinancialSessionCategories {
            get {
                return ResourceManager.GetString("FinancialSessionCategories", resourceCulture);
            }
        }
        
        public static string FinancialSummary {
            get {
                return ResourceManager.GetString("FinancialSummary", resourceCulture);
            }
        }
        
        public static string FindDevices {
            get {
                return ResourceManager.GetString("FindDevices", resourceCulture);
            }
        }
        
        public static string FindEthernetCcms {
            get {
                return ResourceManager.GetString("FindEthernetCcms", resourceCulture);
            }
        }
        
        public static string FindingShootingGalleryDevices {
            get {
                return ResourceManager.GetString("FindingShootingGalleryDevices", resourceCulture);
            }
        }
        
        public static string FindingZigbeeDevices {
            get {
                return ResourceManager.GetString("FindingZigbeeDevices", resourceCulture);
            }
        }
        
        public static string FindLaserGuns {
            get {
                return ResourceManager.GetString("FindLaserGuns", resourceCulture);
            }
        }
        
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        public static string Fired {
            get {
                return ResourceManager.GetString("Fired", resourceCulture);
            }
        }
        
        public static string FirstElimination {
            get {
                return ResourceManager.GetString("FirstElimination", resourceCulture);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        public static string FixedPrice {
            get {
                return ResourceManager.GetString("FixedPrice", resourceCulture);
            }
        }
        
        public static string Flashlight {
            get {
                return ResourceManager.GetString("Flashlight", resourceCulture);
            }
        }
        
        public static string FlashlightButton {
            get {
                return ResourceManager.GetString("FlashlightButton", resourceCulture);
            }
        }
        
        public static string FollowUs {
            get {
                return ResourceManager.GetString("FollowUs", resourceCulture);
            }
        }
        
        public static string ForcePlayerResign {
            get {
                return ResourceManager.GetString("ForcePlayerResign", resourceCulture);
            }
        }
        
        public static string ForceStop {
            get {
                return ResourceManager.GetString("ForceStop", resourceCulture);
            }
        }
        
        public static string ForgotPassword {
            get {
                return ResourceManager.GetString("ForgotPassword", resourceCulture);
            }
        }
        
        public static string ForgotUsername {
            get {
                return ResourceManager.GetString("ForgotUsername", resourceCulture);
            }
        }
        
        public static string FormHtml {
            get {
                return ResourceManager.GetString("FormHtml", resourceCulture);
            }
        }
        
        public static string FranceBank {
            get {
                return ResourceManager.GetString("FranceBank", resourceCulture);
            }
        }
        
        public static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }
        
        public static string FreeEquipmentUpdates {
            get {
                return ResourceManager.GetString("FreeEquipmentUpdates", resourceCulture);
            }
        }
        
        public static string FreeForAll {
            get {
                return ResourceManager.GetString("FreeForAll", resourceCulture);
            }
        }
        
        public static string FreeSession {
            get {
                return ResourceManager.GetString("FreeSession", resourceCulture);
            }
        }
        
        public static string FreeSoftware {
            get {
                return ResourceManager.GetString("FreeSoftware", resourceCulture);
            }
        }
        
        public static string FrequenlyAskedQuestions {
            get {
                return ResourceManager.GetString("FrequenlyAskedQuestions", resourceCulture);
            }
        }
        
        public static string Fri {
            get {
                return ResourceManager.GetString("Fri", resourceCulture);
            }
        }
        
        public static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        public static string Friend {
            get {
                return ResourceManager.GetString("Friend", resourceCulture);
            }
        }
        
        public static string Friended {
            get {
                return ResourceManager.GetString("Friended", resourceCulture);
            }
        }
        
        public static string FriendlinessAtFrontCounter {
            get {
                return ResourceManager.GetString("FriendlinessAtFrontCounter", resourceCulture);
            }
        }
        
        public static string FriendlinessAtFrontCounterComment {
            get {
                return ResourceManager.GetString("FriendlinessAtFrontCounterComment", resourceCulture);
            }
        }
        
        public static string FriendlinessJudge {
            get {
                return ResourceManager.GetString("FriendlinessJudge", resourceCulture);
            }
        }
        
        public static string FriendlinessJudgeComment {
            get {
                return ResourceManager.GetString("FriendlinessJudgeComment", resourceCulture);
            }
        }
        
        public static string FriendlyFire {
            get {
                return ResourceManager.GetString("FriendlyFire", resourceCulture);
            }
        }
        
        public static string FriendNotificationFirstTimeTitle {
            get {
                return ResourceManager.GetString("FriendNotificationFirstTimeTitle", resourceCulture);
            }
        }
        
        public static string FriendNotifications {
            get {
                return ResourceManager.GetString("FriendNotifications", resourceCulture);
            }
        }
        
        public static string FriendNotificationTitle {
            get {
                return ResourceManager.GetString("FriendNotificationTitle", resourceCulture);
            }
        }
        
        public static string FriendRequestNotFound {
            get {
                return ResourceManager.GetString("FriendRequestNotFound", resourceCulture);
            }
        }
        
        public static string FriendRequestSent {
            get {
                return ResourceManager.GetString("FriendRequestSent", resourceCulture);
            }
        }
        
        public static string FriendReservationEmailSubjectFormat {
            get {
                return ResourceManager.GetString("FriendReservationEmailSubjectFormat", resourceCulture);
            }
        }
        
        public static string FriendReservationTextMessageFormat {
            get {
                return ResourceManager.GetString("FriendReservationTextMessageFormat", resourceCulture);
            }
        }
        
        public static string Friends {
            get {
                return ResourceManager.GetString("Friends", resourceCulture);
            }
        }
        
        public static string FriendSignedUp {
            get {
                return ResourceManager.GetString("FriendSignedUp", resourceCulture);
            }
        }
        
        public static string Front {
            get {
                return ResourceManager.GetString("Front", resourceCulture);
            }
        }
        
        public static string FrontCounter {
            get {
                return ResourceManager.GetString("FrontCounter", resourceCulture);
            }
        }
        
        public static string FrontDesk {
            get {
                return ResourceManager.GetString("FrontDesk", resourceCulture);
            }
        }
        
        public static string FrontDeskNotAllowed {
            get {
                return ResourceManager.GetString("FrontDeskNotAllowed", resourceCulture);
            }
        }
        
        public static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }
        
        public static string Future {
            get {
                return ResourceManager.GetString("Future", resourceCulture);
            }
        }
        
        public static string FutureVersion {
            get {
                return ResourceManager.GetString("FutureVersion", resourceCulture);
            }
        }
        
        public static string Gallery {
            get {
                return ResourceManager.GetString("Gallery", resourceCulture);
            }
        }
        
        public static string GameMode {
            get {
                return ResourceManager.GetString("GameMode", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo {
            get {
                return ResourceManager.GetString("GameMode_Alamo", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5_10 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5_10", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5_6 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5_6", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5_7 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5_7", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5_8 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5_8", resourceCulture);
            }
        }
        
        public static string GameMode_Alamo_1_Rule_5_9 {
            get {
                return ResourceManager.GetString("GameMode_Alamo_1_Rule_5_9", resourceCulture);
            }
        }
        
        public static string GameMode_Apocalypse {
            get {
                return ResourceManager.GetString("GameMode_Apocalypse", resourceCulture);
            }
        }
        
        public static string GameMode_Apocalypse_2_Description {
            get {
                return ResourceManager.GetString("GameMode_Apocalypse_2_Description", resourceCulture);
            }
        }
        
        public static string GameMode_BigBoss {
            get {
                return ResourceManager.GetString("GameMode_BigBoss", resourceCulture);
            }
        }
        
        public static string GameMode_BigBoss_4_Description {
            get {
                return ResourceManager.GetString("GameMode_BigBoss_4_Description", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Description {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_0_5 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_0_5", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6_10 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6_10", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6_11 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6_11", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6_7 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6_7", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6_8 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6_8", resourceCulture);
            }
        }
        
        public static string GameMode_BlackhawkDown_1_Rule_6_9 {
            get {
                return ResourceManager.GetString("GameMode_BlackhawkDown_1_Rule_6_9", resourceCulture);
            }
        }
        
        public static string GameMode_Borg {
            get {
                return ResourceManager.GetString("GameMode_Borg", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_5_6 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_5_6", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_5_7 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_5_7", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_5_8 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_5_8", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_1_Rule_5_9 {
            get {
                return ResourceManager.GetString("GameMode_Borg_1_Rule_5_9", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Description {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_Borg_4_Rule_9 {
            get {
                return ResourceManager.GetString("GameMode_Borg_4_Rule_9", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDomination_0_Rule_9 {
            get {
                return ResourceManager.GetString("GameMode_CustomDomination_0_Rule_9", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDraveZo {
            get {
                return ResourceManager.GetString("GameMode_CustomDraveZo", resourceCulture);
            }
        }
        
        public static string GameMode_CustomDraveZo_3_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomDraveZo_3_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomLastManStanding {
            get {
                return ResourceManager.GetString("GameMode_CustomLastManStanding", resourceCulture);
            }
        }
        
        public static string GameMode_CustomLastManStanding_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomLastManStanding_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomLastTeamStanding {
            get {
                return ResourceManager.GetString("GameMode_CustomLastTeamStanding", resourceCulture);
            }
        }
        
        public static string GameMode_CustomLastTeamStanding_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomLastTeamStanding_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper_0_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper_0_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper_0_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper_0_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper_0_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper_0_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_CustomSniper_0_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_CustomSniper_0_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTickets_0_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_CustomTickets_0_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTimeLimit {
            get {
                return ResourceManager.GetString("GameMode_CustomTimeLimit", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTimeLimit_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomTimeLimit_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTraditional {
            get {
                return ResourceManager.GetString("GameMode_CustomTraditional", resourceCulture);
            }
        }
        
        public static string GameMode_CustomTraditional_7_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomTraditional_7_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Description {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Description", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_CustomWhackAMole_0_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_CustomWhackAMole_0_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_DomesticThreat {
            get {
                return ResourceManager.GetString("GameMode_DomesticThreat", resourceCulture);
            }
        }
        
        public static string GameMode_DomesticThreat_1_Description {
            get {
                return ResourceManager.GetString("GameMode_DomesticThreat_1_Description", resourceCulture);
            }
        }
    }
}
