namespace PelbeNo.Common.Languages {
    public partial class DisplayResources {
        
        public static string LocationDelete {
            get {
                return ResourceManager.GetString("LocationDelete", resourceCulture);
            }
        }
        
        public static string LocationDescription {
            get {
                return ResourceManager.GetString("LocationDescription", resourceCulture);
            }
        }
        
        public static string LocationGroup {
            get {
                return ResourceManager.GetString("LocationGroup", resourceCulture);
            }
        }
        
        public static string LocationId {
            get {
                return ResourceManager.GetString("LocationId", resourceCulture);
            }
        }
        
        public static string LocationLatitude {
            get {
                return ResourceManager.GetString("LocationLatitude", resourceCulture);
            }
        }
        
        public static string LocationLinks {
            get {
                return ResourceManager.GetString("LocationLinks", resourceCulture);
            }
        }
        
        public static string LocationLongitude {
            get {
                return ResourceManager.GetString("LocationLongitude", resourceCulture);
            }
        }
        
        public static string LocationMapWebsite {
            get {
                return ResourceManager.GetString("LocationMapWebsite", resourceCulture);
            }
        }
        
        public static string LocationName {
            get {
                return ResourceManager.GetString("LocationName", resourceCulture);
            }
        }
        
        public static string LocationNewsContentX {
            get {
                return ResourceManager.GetString("LocationNewsContentX", resourceCulture);
            }
        }
        
        public static string LocationNewsIdX {
            get {
                return ResourceManager.GetString("LocationNewsIdX", resourceCulture);
            }
        }
        
        public static string LocationNewsTitleX {
            get {
                return ResourceManager.GetString("LocationNewsTitleX", resourceCulture);
            }
        }
        
        public static string LocationNotFound {
            get {
                return ResourceManager.GetString("LocationNotFound", resourceCulture);
            }
        }
        
        public static string LocationPhone {
            get {
                return ResourceManager.GetString("LocationPhone", resourceCulture);
            }
        }
        
        public static string LocationReservationNote {
            get {
                return ResourceManager.GetString("LocationReservationNote", resourceCulture);
            }
        }
        
        public static string Locations {
            get {
                return ResourceManager.GetString("Locations", resourceCulture);
            }
        }
        
        public static string LocationState {
            get {
                return ResourceManager.GetString("LocationState", resourceCulture);
            }
        }
        
        public static string LocationStateCode {
            get {
                return ResourceManager.GetString("LocationStateCode", resourceCulture);
            }
        }
        
        public static string LocationWebsite {
            get {
                return ResourceManager.GetString("LocationWebsite", resourceCulture);
            }
        }
        
        public static string LocationWebsiteDisplay {
            get {
                return ResourceManager.GetString("LocationWebsiteDisplay", resourceCulture);
            }
        }
        
        public static string LocationZipCode {
            get {
                return ResourceManager.GetString("LocationZipCode", resourceCulture);
            }
        }
        
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        public static string LockedToKiosk {
            get {
                return ResourceManager.GetString("LockedToKiosk", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginCode {
            get {
                return ResourceManager.GetString("LoginCode", resourceCulture);
            }
        }
        
        public static string LoginExplination {
            get {
                return ResourceManager.GetString("LoginExplination", resourceCulture);
            }
        }
        
        public static string LoginExplinationAdditional {
            get {
                return ResourceManager.GetString("LoginExplinationAdditional", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        public static string LogoBackgroundColor {
            get {
                return ResourceManager.GetString("LogoBackgroundColor", resourceCulture);
            }
        }
        
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        public static string Long {
            get {
                return ResourceManager.GetString("Long", resourceCulture);
            }
        }
        
        public static string LongestWinStreak {
            get {
                return ResourceManager.GetString("LongestWinStreak", resourceCulture);
            }
        }
        
        public static string LongRange {
            get {
                return ResourceManager.GetString("LongRange", resourceCulture);
            }
        }
        
        public static string Loss {
            get {
                return ResourceManager.GetString("Loss", resourceCulture);
            }
        }
        
        public static string Losses {
            get {
                return ResourceManager.GetString("Losses", resourceCulture);
            }
        }
        
        public static string LossesStreakDisplay {
            get {
                return ResourceManager.GetString("LossesStreakDisplay", resourceCulture);
            }
        }
        
        public static string LossStreakDisplay {
            get {
                return ResourceManager.GetString("LossStreakDisplay", resourceCulture);
            }
        }
        
        public static string Lost {
            get {
                return ResourceManager.GetString("Lost", resourceCulture);
            }
        }
        
        public static string LostElite {
            get {
                return ResourceManager.GetString("LostElite", resourceCulture);
            }
        }
        
        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }
        
        public static string LRHSuperVestMessage {
            get {
                return ResourceManager.GetString("LRHSuperVestMessage", resourceCulture);
            }
        }
        
        public static string MAC {
            get {
                return ResourceManager.GetString("MAC", resourceCulture);
            }
        }
        
        public static string MacAddress {
            get {
                return ResourceManager.GetString("MacAddress", resourceCulture);
            }
        }
        
        public static string MachineGun {
            get {
                return ResourceManager.GetString("MachineGun", resourceCulture);
            }
        }
        
        public static string MagazineNotSupported {
            get {
                return ResourceManager.GetString("MagazineNotSupported", resourceCulture);
            }
        }
        
        public static string MagazineSize {
            get {
                return ResourceManager.GetString("MagazineSize", resourceCulture);
            }
        }
        
        public static string MailMessageCombatServiceName {
            get {
                return ResourceManager.GetString("MailMessageCombatServiceName", resourceCulture);
            }
        }
        
        public static string MainBackgroundImage {
            get {
                return ResourceManager.GetString("MainBackgroundImage", resourceCulture);
            }
        }
        
        public static string MainMenu {
            get {
                return ResourceManager.GetString("MainMenu", resourceCulture);
            }
        }
        
        public static string MaintenanceandTrainingCourse {
            get {
                return ResourceManager.GetString("MaintenanceandTrainingCourse", resourceCulture);
            }
        }
        
        public static string MakeAReservation {
            get {
                return ResourceManager.GetString("MakeAReservation", resourceCulture);
            }
        }
        
        public static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        public static string ManageAccount {
            get {
                return ResourceManager.GetString("ManageAccount", resourceCulture);
            }
        }
        
        public static string ManageFacilityReservation {
            get {
                return ResourceManager.GetString("ManageFacilityReservation", resourceCulture);
            }
        }
        
        public static string ManageFacilityReservations {
            get {
                return ResourceManager.GetString("ManageFacilityReservations", resourceCulture);
            }
        }
        
        public static string Management {
            get {
                return ResourceManager.GetString("Management", resourceCulture);
            }
        }
        
        public static string Manager {
            get {
                return ResourceManager.GetString("Manager", resourceCulture);
            }
        }
        
        public static string ManagerCode {
            get {
                return ResourceManager.GetString("ManagerCode", resourceCulture);
            }
        }
        
        public static string ManagerCodeNotValid {
            get {
                return ResourceManager.GetString("ManagerCodeNotValid", resourceCulture);
            }
        }
        
        public static string ManagerCodeRequired {
            get {
                return ResourceManager.GetString("ManagerCodeRequired", resourceCulture);
            }
        }
        
        public static string ManagerCouponRedemption {
            get {
                return ResourceManager.GetString("ManagerCouponRedemption", resourceCulture);
            }
        }
        
        public static string ManagerDiscount {
            get {
                return ResourceManager.GetString("ManagerDiscount", resourceCulture);
            }
        }
        
        public static string ManagerNotificationSubject {
            get {
                return ResourceManager.GetString("ManagerNotificationSubject", resourceCulture);
            }
        }
        
        public static string ManagerOverride {
            get {
                return ResourceManager.GetString("ManagerOverride", resourceCulture);
            }
        }
        
        public static string ManagerOverrides {
            get {
                return ResourceManager.GetString("ManagerOverrides", resourceCulture);
            }
        }
        
        public static string ManagerPaymentOverride {
            get {
                return ResourceManager.GetString("ManagerPaymentOverride", resourceCulture);
            }
        }
        
        public static string ManagerRefundNotificationSubject {
            get {
                return ResourceManager.GetString("ManagerRefundNotificationSubject", resourceCulture);
            }
        }
        
        public static string ManagersCannotUseSavedCreditCards {
            get {
                return ResourceManager.GetString("ManagersCannotUseSavedCreditCards", resourceCulture);
            }
        }
        
        public static string ManaualGatewayProcessorDescription {
            get {
                return ResourceManager.GetString("ManaualGatewayProcessorDescription", resourceCulture);
            }
        }
        
        public static string ManaualGatewayProcessorTitle {
            get {
                return ResourceManager.GetString("ManaualGatewayProcessorTitle", resourceCulture);
            }
        }
        
        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }
        
        public static string ManualAdd {
            get {
                return ResourceManager.GetString("ManualAdd", resourceCulture);
            }
        }
        
        public static string ManualBootloaderUpdate {
            get {
                return ResourceManager.GetString("ManualBootloaderUpdate", resourceCulture);
            }
        }
        
        public static string ManualGatewayProcessorNote {
            get {
                return ResourceManager.GetString("ManualGatewayProcessorNote", resourceCulture);
            }
        }
        
        public static string ManualPlay {
            get {
                return ResourceManager.GetString("ManualPlay", resourceCulture);
            }
        }
        
        public static string ManualShowEvents {
            get {
                return ResourceManager.GetString("ManualShowEvents", resourceCulture);
            }
        }
        
        public static string ManualSync {
            get {
                return ResourceManager.GetString("ManualSync", resourceCulture);
            }
        }
        
        public static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        public static string MapAddress {
            get {
                return ResourceManager.GetString("MapAddress", resourceCulture);
            }
        }
        
        public static string March {
            get {
                return ResourceManager.GetString("March", resourceCulture);
            }
        }
        
        public static string Marketing {
            get {
                return ResourceManager.GetString("Marketing", resourceCulture);
            }
        }
        
        public static string MarketingDashboard {
            get {
                return ResourceManager.GetString("MarketingDashboard", resourceCulture);
            }
        }
        
        public static string MasterAlamoDescription {
            get {
                return ResourceManager.GetString("MasterAlamoDescription", resourceCulture);
            }
        }
        
        public static string MasterAlamoTitle {
            get {
                return ResourceManager.GetString("MasterAlamoTitle", resourceCulture);
            }
        }
        
        public static string MasterBlackHawkDownDescription {
            get {
                return ResourceManager.GetString("MasterBlackHawkDownDescription", resourceCulture);
            }
        }
        
        public static string MasterBlackHawkDownTitle {
            get {
                return ResourceManager.GetString("MasterBlackHawkDownTitle", resourceCulture);
            }
        }
        
        public static string MasterBorgDescription {
            get {
                return ResourceManager.GetString("MasterBorgDescription", resourceCulture);
            }
        }
        
        public static string MasterBorgTitle {
            get {
                return ResourceManager.GetString("MasterBorgTitle", resourceCulture);
            }
        }
        
        public static string MasterDomesticThreatDescription {
            get {
                return ResourceManager.GetString("MasterDomesticThreatDescription", resourceCulture);
            }
        }
        
        public static string MasterDomesticThreatTitle {
            get {
                return ResourceManager.GetString("MasterDomesticThreatTitle", resourceCulture);
            }
        }
        
        public static string MasterDominationDescription {
            get {
                return ResourceManager.GetString("MasterDominationDescription", resourceCulture);
            }
        }
        
        public static string MasterDominationTitle {
            get {
                return ResourceManager.GetString("MasterDominationTitle", resourceCulture);
            }
        }
        
        public static string MasterEliminationDescription {
            get {
                return ResourceManager.GetString("MasterEliminationDescription", resourceCulture);
            }
        }
        
        public static string MasterEliminationTitle {
            get {
                return ResourceManager.GetString("MasterEliminationTitle", resourceCulture);
            }
        }
        
        public static string MasterEspionageDescription {
            get {
                return ResourceManager.GetString("MasterEspionageDescription", resourceCulture);
            }
        }
        
        public static string MasterEspionageTitle {
            get {
                return ResourceManager.GetString("MasterEspionageTitle", resourceCulture);
            }
        }
        
        public static string MasterHellsBellsDescription {
            get {
                return ResourceManager.GetString("MasterHellsBellsDescription", resourceCulture);
            }
        }
        
        public static string MasterHellsBellsTitle {
            get {
                return ResourceManager.GetString("MasterHellsBellsTitle", resourceCulture);
            }
        }
        
        public static string MasterDraveZoDescription {
            get {
                return ResourceManager.GetString("MasterDraveZoDescription", resourceCulture);
            }
        }
        
        public static string MasterDraveZoTitle {
            get {
                return ResourceManager.GetString("MasterDraveZoTitle", resourceCulture);
            }
        }
        
        public static string MasterHungerGamesDescription {
            get {
                return ResourceManager.GetString("MasterHungerGamesDescription", resourceCulture);
            }
        }
        
        public static string MasterHungerGamesTitle {
            get {
                return ResourceManager.GetString("MasterHungerGamesTitle", resourceCulture);
            }
        }
        
        public static string MasterTalroDorDescription {
            get {
                return ResourceManager.GetString("MasterTalroDorDescription", resourceCulture);
            }
        }
        
        public static string MasterTalroDorTitle {
            get {
                return ResourceManager.GetString("MasterTalroDorTitle", resourceCulture);
            }
        }
        
        public static string MasterInfectedDescription {
            get {
                return ResourceManager.GetString("MasterInfectedDescription", resourceCulture);
            }
        }
        
        public static string MasterInfectedTitle {
            get {
                return ResourceManager.GetString("MasterInfectedTitle", resourceCulture);
            }
        }
        
        public static string MasterJailBreakDescription {
            get {
                return ResourceManager.GetString("MasterJailBreakDescription", resourceCulture);
            }
        }
        
        public static string MasterJailBreakTitle {
            get {
                return ResourceManager.GetString("MasterJailBreakTitle", resourceCulture);
            }
        }
        
        public static string MasterJudgeDreddDescription {
            get {
                return ResourceManager.GetString("MasterJudgeDreddDescription", resourceCulture);
            }
        }
        
        public static string MasterJudgeDreddTitle {
            get {
                return ResourceManager.GetString("MasterJudgeDreddTitle", resourceCulture);
            }
        }
        
        public static string MasterJuggernautDescription {
            get {
                return ResourceManager.GetString("MasterJuggernautDescription", resourceCulture);
            }
        }
        
        public static string MasterJuggernautTitle {
            get {
                return ResourceManager.GetString("MasterJuggernautTitle", resourceCulture);
            }
        }
        
        public static string MasterMedicsDescription {
            get {
                return ResourceManager.GetString("MasterMedicsDescription", resourceCulture);
            }
        }
        
        public static string MasterMedicsTitle {
            get {
                return ResourceManager.GetString("MasterMedicsTitle", resourceCulture);
            }
        }
        
        public static string MasterMilitaryIntelDescription {
            get {
                return ResourceManager.GetString("MasterMilitaryIntelDescription", resourceCulture);
            }
        }
        
        public static string MasterMilitaryIntelTitle {
            get {
                return ResourceManager.GetString("MasterMilitaryIntelTitle", resourceCulture);
            }
        }
        
        public static string MasterMissingHomeworkDescription {
            get {
                return ResourceManager.GetString("MasterMissingHomeworkDescription", resourceCulture);
            }
        }
        
        public static string MasterMissingHomeworkTitle {
            get {
                return ResourceManager.GetString("MasterMissingHomeworkTitle", resourceCulture);
            }
        }
        
        public static string MasterReaperDescription {
            get {
                return ResourceManager.GetString("MasterReaperDescription", resourceCulture);
            }
        }
        
        public static string MasterReaperTitle {
            get {
                return ResourceManager.GetString("MasterReaperTitle", resourceCulture);
            }
        }
        
        public static string MasterReconDescription {
            get {
                return ResourceManager.GetString("MasterReconDescription", resourceCulture);
            }
        }
        
        public static string MasterReconTitle {
            get {
                return ResourceManager.GetString("MasterReconTitle", resourceCulture);
            }
        }
        
        public static string MasterRushTitle {
            get {
                return ResourceManager.GetString("MasterRushTitle", resourceCulture);
            }
        }
        
        public static string MasterSafeCrackerDescription {
            get {
                return ResourceManager.GetString("MasterSafeCrackerDescription", resourceCulture);
            }
        }
        
        public static string MasterSafeCrackerTitle {
            get {
                return ResourceManager.GetString("MasterSafeCrackerTitle", resourceCulture);
            }
        }
        
        public static string MasterSchoolBellDescription {
            get {
                return ResourceManager.GetString("MasterSchoolBellDescription", resourceCulture);
            }
        }
        
        public static string MasterSchoolBellTitle {
            get {
                return ResourceManager.GetString("MasterSchoolBellTitle", resourceCulture);
            }
        }
        
        public static string MasterSniperDescription {
            get {
                return ResourceManager.GetString("MasterSniperDescription", resourceCulture);
            }
        }
        
        public static string MasterSniperTitle {
            get {
                return ResourceManager.GetString("MasterSniperTitle", resourceCulture);
            }
        }
        
        public static string MasterSupplyGrabDescription {
            get {
                return ResourceManager.GetString("MasterSupplyGrabDescription", resourceCulture);
            }
        }
        
        public static string MasterSupplyGrabTitle {
            get {
                return ResourceManager.GetString("MasterSupplyGrabTitle", resourceCulture);
            }
        }
        
        public static string MasterSwatDescription {
            get {
                return ResourceManager.GetString("MasterSwatDescription", resourceCulture);
            }
        }
        
        public static string MasterSwatTitle {
            get {
                return ResourceManager.GetString("MasterSwatTitle", resourceCulture);
            }
        }
        
        public static string MasterTeamCombatDescription {
            get {
                return ResourceManager.GetString("MasterTeamCombatDescription", resourceCulture);
            }
        }
        
        public static string MasterTeamCombatTitle {
            get {
                return ResourceManager.GetString("MasterTeamCombatTitle", resourceCulture);
            }
        }
        
        public static string MasterTeamDeathmatchDescription {
            get {
                return ResourceManager.GetString("MasterTeamDeathmatchDescription", resourceCulture);
            }
        }
        
        public static string MasterTeamDeathmatchTitle {
            get {
                return ResourceManager.GetString("MasterTeamDeathmatchTitle", resourceCulture);
            }
        }
        
        public static string MasterTerminatorDescription {
            get {
                return ResourceManager.GetString("MasterTerminatorDescription", resourceCulture);
            }
        }
        
        public static string MasterTerminatorTitle {
            get {
                return ResourceManager.GetString("MasterTerminatorTitle", resourceCulture);
            }
        }
        
        public static string MasterUblDescription {
            get {
                return ResourceManager.GetString("MasterUblDescription", resourceCulture);
            }
        }
        
        public static string MasterUblTitle {
            get {
                return ResourceManager.GetString("MasterUblTitle", resourceCulture);
            }
        }
        
        public static string MasterWhackAmoleDescription {
            get {
                return ResourceManager.GetString("MasterWhackAmoleDescription", resourceCulture);
            }
        }
        
        public static string MasterWhackAmoleTitle {
            get {
                return ResourceManager.GetString("MasterWhackAmoleTitle", resourceCulture);
            }
        }
        
        public static string MatchCancelled {
            get {
                return ResourceManager.GetString("MatchCancelled", resourceCulture);
            }
        }
        
        public static string MatchDetails {
            get {
                return ResourceManager.GetString("MatchDetails", resourceCulture);
            }
        }
        
        public static string MatchEnd {
            get {
                return ResourceManager.GetString("MatchEnd", resourceCulture);
            }
        }
        
        public static string Matches {
            get {
                return ResourceManager.GetString("Matches", resourceCulture);
            }
        }
        
        public static string MatchesPlayed {
            get {
                return ResourceManager.GetString("MatchesPlayed", resourceCulture);
            }
        }
        
        public static string MatchInformation {
            get {
                return ResourceManager.GetString("MatchInformation", resourceCulture);
            }
        }
        
        public static string MatchLoaded {
            get {
                return ResourceManager.GetString("MatchLoaded", resourceCulture);
            }
        }
        
        public static string MatchLoadErrorCannotCommunicate {
            get {
                return ResourceManager.GetString("MatchLoadErrorCannotCommunicate", resourceCulture);
            }
        }
        
        public static string MatchLoadErrorUpdateDevice {
            get {
                return ResourceManager.GetString("MatchLoadErrorUpdateDevice", resourceCulture);
            }
        }
        
        public static string MatchName {
            get {
                return ResourceManager.GetString("MatchName", resourceCulture);
            }
        }
        
        public static string MatchStart {
            get {
                return ResourceManager.GetString("MatchStart", resourceCulture);
            }
        }
        
        public static string Mature {
            get {
                return ResourceManager.GetString("Mature", resourceCulture);
            }
        }
        
        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        public static string MaxGroupSize {
            get {
                return ResourceManager.GetString("MaxGroupSize", resourceCulture);
            }
        }
        
        public static string MaximumEmailsPerMonth {
            get {
                return ResourceManager.GetString("MaximumEmailsPerMonth", resourceCulture);
            }
        }
        
        public static string MaximumHeartRate {
            get {
                return ResourceManager.GetString("MaximumHeartRate", resourceCulture);
            }
        }
        
        public static string MaximumNumberOfCouponsErrorMessage {
            get {
                return ResourceManager.GetString("MaximumNumberOfCouponsErrorMessage", resourceCulture);
            }
        }
        
        public static string MaximumPlayers {
            get {
                return ResourceManager.GetString("MaximumPlayers", resourceCulture);
            }
        }
        
        public static string MaximumSlots {
            get {
                return ResourceManager.GetString("MaximumSlots", resourceCulture);
            }
        }
        
        public static string MaxRespawns {
            get {
                return ResourceManager.GetString("MaxRespawns", resourceCulture);
            }
        }
        
        public static string MaxWidth {
            get {
                return ResourceManager.GetString("MaxWidth", resourceCulture);
            }
        }
        
        public static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
        
        public static string Medic {
            get {
                return ResourceManager.GetString("Medic", resourceCulture);
            }
        }
        
        public static string MedicAndZombieModes {
            get {
                return ResourceManager.GetString("MedicAndZombieModes", resourceCulture);
            }
        }
        
        public static string MedicCorpsemanUpDescription {
            get {
                return ResourceManager.GetString("MedicCorpsemanUpDescription", resourceCulture);
            }
        }
        
        public static string MedicCorpsemanUpTitle {
            get {
                return ResourceManager.GetString("MedicCorpsemanUpTitle", resourceCulture);
            }
        }
        
        public static string MedicGunHealAll {
            get {
                return ResourceManager.GetString("MedicGunHealAll", resourceCulture);
            }
        }
        
        public static string MedicGunHealTeam {
            get {
                return ResourceManager.GetString("MedicGunHealTeam", resourceCulture);
            }
        }
        
        public static string MedicHealAll {
            get {
                return ResourceManager.GetString("MedicHealAll", resourceCulture);
            }
        }
        
        public static string MedicHealTeam {
            get {
                return ResourceManager.GetString("MedicHealTeam", resourceCulture);
            }
        }
        
        public static string MedicMeetTheMedicDescription {
            get {
                return ResourceManager.GetString("MedicMeetTheMedicDescription", resourceCulture);
            }
        }
        
        public static string MedicMeetTheMedicTitle {
            get {
                return ResourceManager.GetString("MedicMeetTheMedicTitle", resourceCulture);
            }
        }
        
        public static string MedicMode {
            get {
                return ResourceManager.GetString("MedicMode", resourceCulture);
            }
        }
        
        public static string MedicMvpDescription {
            get {
                return ResourceManager.GetString("MedicMvpDescription", resourceCulture);
            }
        }
        
        public static string MedicMvpTitle {
            get {
                return ResourceManager.GetString("MedicMvpTitle", resourceCulture);
            }
        }
        
        public static string MedicRespawnAll {
            get {
                return ResourceManager.GetString("MedicRespawnAll", resourceCulture);
            }
        }
        
        public static string MedicRespawnTeam {
            get {
                return ResourceManager.GetString("MedicRespawnTeam", resourceCulture);
            }
        }
        
        public static string Medics {
            get {
                return ResourceManager.GetString("Medics", resourceCulture);
            }
        }
        
        public static string MedicsDescription {
            get {
                return ResourceManager.GetString("MedicsDescription", resourceCulture);
            }
        }
        
        public static string MedicShootFrequency {
            get {
                return ResourceManager.GetString("MedicShootFrequency", resourceCulture);
            }
        }
        
        public static string MedicsVeteranDescription {
            get {
                return ResourceManager.GetString("MedicsVeteranDescription", resourceCulture);
            }
        }
        
        public static string MedicsVeteranTitle {
            get {
                return ResourceManager.GetString("MedicsVeteranTitle", resourceCulture);
            }
        }
        
        public static string MedicsVictoryDescription {
            get {
                return ResourceManager.GetString("MedicsVictoryDescription", resourceCulture);
            }
        }
        
        public static string MedicsVictoryTitle {
            get {
                return ResourceManager.GetString("MedicsVictoryTitle", resourceCulture);
            }
        }
        
        public static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        public static string MemberDiscount {
            get {
                return ResourceManager.GetString("MemberDiscount", resourceCulture);
            }
        }
        
        public static string Membership {
            get {
                return ResourceManager.GetString("Membership", resourceCulture);
            }
        }
        
        public static string MembershipAutoDiscount {
            get {
                return ResourceManager.GetString("MembershipAutoDiscount", resourceCulture);
            }
        }
        
        public static string MembershipCancellationInformational {
            get {
                return ResourceManager.GetString("MembershipCancellationInformational", resourceCulture);
            }
        }
        
        public static string MembershipCancellationWarning {
            get {
                return ResourceManager.GetString("MembershipCancellationWarning", resourceCulture);
            }
        }
        
        public static string MembershipCancelled {
            get {
                return ResourceManager.GetString("MembershipCancelled", resourceCulture);
            }
        }
        
        public static string MembershipCardId {
            get {
                return ResourceManager.GetString("MembershipCardId", resourceCulture);
            }
        }
        
        public static string MembershipCreditCardExpiration {
            get {
                return ResourceManager.GetString("MembershipCreditCardExpiration", resourceCulture);
            }
        }
        
        public static string MembershipEnds {
            get {
                return ResourceManager.GetString("MembershipEnds", resourceCulture);
            }
        }
        
        public static string MembershipHistory {
            get {
                return ResourceManager.GetString("MembershipHistory", resourceCulture);
            }
        }
        
        public static string MembershipPaymentMethod {
            get {
                return ResourceManager.GetString("MembershipPaymentMethod", resourceCulture);
            }
        }
        
        public static string MembershipPurchase {
            get {
                return ResourceManager.GetString("MembershipPurchase", resourceCulture);
            }
        }
        
        public static string MembersOnly {
            get {
                return ResourceManager.GetString("MembersOnly", resourceCulture);
            }
        }
        
        public static string MetaAccessToken {
            get {
                return ResourceManager.GetString("MetaAccessToken", resourceCulture);
            }
        }
        
        public static string MetaPixelId {
            get {
                return ResourceManager.GetString("MetaPixelId", resourceCulture);
            }
        }
        
        public static string Mileage {
            get {
                return ResourceManager.GetString("Mileage", resourceCulture);
            }
        }
        
        public static string Miles {
            get {
                return ResourceManager.GetString("Miles", resourceCulture);
            }
        }
        
        public static string MilitaryIntel {
            get {
                return ResourceManager.GetString("MilitaryIntel", resourceCulture);
            }
        }
        
        public static string MilitaryIntelEliminatorDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelEliminatorDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelEliminatorTitle {
            get {
                return ResourceManager.GetString("MilitaryIntelEliminatorTitle", resourceCulture);
            }
        }
        
        public static string MilitaryIntelligenceDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelligenceDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelMvpDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelMvpDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelMvpTitle {
            get {
                return ResourceManager.GetString("MilitaryIntelMvpTitle", resourceCulture);
            }
        }
        
        public static string MilitaryIntelOneLifeToLiveDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelOneLifeToLiveDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelOneLifeToLiveTitle {
            get {
                return ResourceManager.GetString("MilitaryIntelOneLifeToLiveTitle", resourceCulture);
            }
        }
        
        public static string MilitaryIntelVeteranDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelVeteranDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelVeteranTitle {
            get {
                return ResourceManager.GetString("MilitaryIntelVeteranTitle", resourceCulture);
            }
        }
        
        public static string MilitaryIntelVictoryDescription {
            get {
                return ResourceManager.GetString("MilitaryIntelVictoryDescription", resourceCulture);
            }
        }
        
        public static string MilitaryIntelVictoryTitle {
            get {
                return ResourceManager.GetString("MilitaryIntelVictoryTitle", resourceCulture);
            }
        }
        
        public static string Milliseconds {
            get {
                return ResourceManager.GetString("Milliseconds", resourceCulture);
            }
        }
        
        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        public static string MinimumAge {
            get {
                return ResourceManager.GetString("MinimumAge", resourceCulture);
            }
        }
        
        public static string MinimumAgeError {
            get {
                return ResourceManager.GetString("MinimumAgeError", resourceCulture);
            }
        }
        
        public static string MinimumAgeRangeErrorMessage {
            get {
                return ResourceManager.GetString("MinimumAgeRangeErrorMessage", resourceCulture);
            }
        }
        
        public static string MinimumDaysToReserve {
            get {
                return ResourceManager.GetString("MinimumDaysToReserve", resourceCulture);
            }
        }
        
        public static string MinimumHeartRate {
            get {
                return ResourceManager.GetString("MinimumHeartRate", resourceCulture);
            }
        }
        
        public static string MinimumPlayers {
            get {
                return ResourceManager.GetString("MinimumPlayers", resourceCulture);
            }
        }
        
        public static string MinimumSlots {
            get {
                return ResourceManager.GetString("MinimumSlots", resourceCulture);
            }
        }
        
        public static string MinimumStringLengthValidationMessage {
            get {
                return ResourceManager.GetString("MinimumStringLengthValidationMessage", resourceCulture);
            }
        }
        
        public static string MinimumTargetError {
            get {
                return ResourceManager.GetString("MinimumTargetError", resourceCulture);
            }
        }
        
        public static string MinorOnly {
            get {
                return ResourceManager.GetString("MinorOnly", resourceCulture);
            }
        }
        
        public static string MinusDiscounts {
            get {
                return ResourceManager.GetString("MinusDiscounts", resourceCulture);
            }
        }
        
        public static string MinusGiftCards {
            get {
                return ResourceManager.GetString("MinusGiftCards", resourceCulture);
            }
        }
        
        public static string MinusStart {
            get {
                return ResourceManager.GetString("MinusStart", resourceCulture);
            }
        }
        
        public static string MinuteAgo {
            get {
                return ResourceManager.GetString("MinuteAgo", resourceCulture);
            }
        }
        
        public static string MinuteInterval {
            get {
                return ResourceManager.GetString("MinuteInterval", resourceCulture);
            }
        }
    }
}
