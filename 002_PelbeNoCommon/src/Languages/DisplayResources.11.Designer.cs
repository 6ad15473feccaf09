namespace PelbeNo.Common.Languages {
    using System;
    
    
    public partial class DisplayResources {
        
        /// <summary>
        ///   Looks up a localized string similar to A password is required to save or update a facility user..
        /// </summary>
        public static string PasswordRequiredForFacilityUser {
            get {
                return ResourceManager.GetString("PasswordRequiredForFacilityUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A password is required for an update..
        /// </summary>
        public static string PasswordRequiredForUpdate {
            get {
                return ResourceManager.GetString("PasswordRequiredForUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password Reset Confirmation.
        /// </summary>
        public static string PasswordResetConfirmation {
            get {
                return ResourceManager.GetString("PasswordResetConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password reset has failed..
        /// </summary>
        public static string PasswordResetFailure {
            get {
                return ResourceManager.GetString("PasswordResetFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patch History.
        /// </summary>
        public static string PatchHistory {
            get {
                return ResourceManager.GetString("PatchHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patch Notes.
        /// </summary>
        public static string PatchNotes {
            get {
                return ResourceManager.GetString("PatchNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay.
        /// </summary>
        public static string Pay {
            get {
                return ResourceManager.GetString("Pay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay with PayBright.
        /// </summary>
        public static string PayBright {
            get {
                return ResourceManager.GetString("PayBright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flexible payment plans with our new payment partner, PayBright.
        /// </summary>
        public static string PayBrightDescription {
            get {
                return ResourceManager.GetString("PayBrightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay by Credit Card.
        /// </summary>
        public static string PayCreditCard {
            get {
                return ResourceManager.GetString("PayCreditCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this option to pay for your session during regular check-in..
        /// </summary>
        public static string PayFrontCounter {
            get {
                return ResourceManager.GetString("PayFrontCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment.
        /// </summary>
        public static string Payment {
            get {
                return ResourceManager.GetString("Payment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Amount.
        /// </summary>
        public static string PaymentAmount {
            get {
                return ResourceManager.GetString("PaymentAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Date.
        /// </summary>
        public static string PaymentDate {
            get {
                return ResourceManager.GetString("PaymentDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Due.
        /// </summary>
        public static string PaymentDue {
            get {
                return ResourceManager.GetString("PaymentDue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Manual Key.
        /// </summary>
        public static string PaymentGatewayPrivateManualKey {
            get {
                return ResourceManager.GetString("PaymentGatewayPrivateManualKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Card Swipe Key.
        /// </summary>
        public static string PaymentGatewayPrivateSwipeKey {
            get {
                return ResourceManager.GetString("PaymentGatewayPrivateSwipeKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Public Manual Key.
        /// </summary>
        public static string PaymentGatewayPublicManualKey {
            get {
                return ResourceManager.GetString("PaymentGatewayPublicManualKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Public Card Swipe Key.
        /// </summary>
        public static string PaymentGatewayPublicSwipeKey {
            get {
                return ResourceManager.GetString("PaymentGatewayPublicSwipeKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Location.
        /// </summary>
        public static string PaymentLocation {
            get {
                return ResourceManager.GetString("PaymentLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Method.
        /// </summary>
        public static string PaymentMethod {
            get {
                return ResourceManager.GetString("PaymentMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} {2} ({3}).
        /// </summary>
        public static string PaymentNumberDisplay {
            get {
                return ResourceManager.GetString("PaymentNumberDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment is required..
        /// </summary>
        public static string PaymentRequired {
            get {
                return ResourceManager.GetString("PaymentRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment Source.
        /// </summary>
        public static string PaymentSource {
            get {
                return ResourceManager.GetString("PaymentSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save credit card information..
        /// </summary>
        public static string PaymentSourceCannotSaveCreditCardInformation {
            get {
                return ResourceManager.GetString("PaymentSourceCannotSaveCreditCardInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot verify card ownership..
        /// </summary>
        public static string PaymentSourceCannotVerifyAvs {
            get {
                return ResourceManager.GetString("PaymentSourceCannotVerifyAvs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {1} of {0} Payments Recieved.
        /// </summary>
        public static string PaymentsRecievedFormat {
            get {
                return ResourceManager.GetString("PaymentsRecievedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay Now.
        /// </summary>
        public static string PayNow {
            get {
                return ResourceManager.GetString("PayNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay Now ({0}).
        /// </summary>
        public static string PayNowWithPrice {
            get {
                return ResourceManager.GetString("PayNowWithPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay Remaining.
        /// </summary>
        public static string PayRemaining {
            get {
                return ResourceManager.GetString("PayRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay Remaining Balance.
        /// </summary>
        public static string PayRemainingBalance {
            get {
                return ResourceManager.GetString("PayRemainingBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay Reservation Code.
        /// </summary>
        public static string PayReservationCode {
            get {
                return ResourceManager.GetString("PayReservationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay with gift card.
        /// </summary>
        public static string PayWithGiftCard {
            get {
                return ResourceManager.GetString("PayWithGiftCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending Approval.
        /// </summary>
        public static string PendingApproval {
            get {
                return ResourceManager.GetString("PendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending Friend Requests.
        /// </summary>
        public static string PendingFriendRequests {
            get {
                return ResourceManager.GetString("PendingFriendRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentage (%).
        /// </summary>
        public static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 15% off for one Individual.
        /// </summary>
        public static string PercentOffForOnePlayer {
            get {
                return ResourceManager.GetString("PercentOffForOnePlayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal Info.
        /// </summary>
        public static string PersonalInfo {
            get {
                return ResourceManager.GetString("PersonalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal Information.
        /// </summary>
        public static string PersonalInformation {
            get {
                return ResourceManager.GetString("PersonalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal Information Removed.
        /// </summary>
        public static string PersonalInformationRemoved {
            get {
                return ResourceManager.GetString("PersonalInformationRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Guns are designed to respond to real world impacts. Impacts can come from all sources, including those caused by the player and those caused by weapon handling.\n\nYour Pulse Gun simulated weapon responds to certain impacts. A drop on a hard surface, a hard impact against a physical barrier, or a misplacement that makes contact with a physical object may trigger a response from your Pulse Gun.\n\nTake care to treat your simulated weapon as a firearm. Anyone who treats the device with anything less than diligent care risks incurring unnecessary pain, which in some instances might be experienced at close range by those around you..
        /// </summary>
        public static string PGGunShortDescription {
            get {
                return ResourceManager.GetString("PGGunShortDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ex: 2065551234.
        /// </summary>
        public static string PhoneExample {
            get {
                return ResourceManager.GetString("PhoneExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone Number is required..
        /// </summary>
        public static string PhoneNumberIsRequired {
            get {
                return ResourceManager.GetString("PhoneNumberIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (206) 555-1234.
        /// </summary>
        public static string PhoneNumberPlaceholder {
            get {
                return ResourceManager.GetString("PhoneNumberPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (206) 555-1234.
        /// </summary>
        public static string PhoneNumberWaterMark {
            get {
                return ResourceManager.GetString("PhoneNumberWaterMark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picture of the Day.
        /// </summary>
        public static string PictureOfTheDay {
            get {
                return ResourceManager.GetString("PictureOfTheDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pin.
        /// </summary>
        public static string Pin {
            get {
                return ResourceManager.GetString("Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ping.
        /// </summary>
        public static string Ping {
            get {
                return ResourceManager.GetString("Ping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verified.
        /// </summary>
        public static string PinVerified {
            get {
                return ResourceManager.GetString("PinVerified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pistol.
        /// </summary>
        public static string Pistol {
            get {
                return ResourceManager.GetString("Pistol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placeholders.
        /// </summary>
        public static string Placeholders {
            get {
                return ResourceManager.GetString("Placeholders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag Role Devices (Scorekeeper, Launcher) here to select specific devices for each player.
        /// </summary>
        public static string PlaceRoleDeviceHere {
            get {
                return ResourceManager.GetString("PlaceRoleDeviceHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Platoon.
        /// </summary>
        public static string Platoon {
            get {
                return ResourceManager.GetString("Platoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to They just won&apos;t stay dead!.
        /// </summary>
        public static string PlatoonBackIn65Description {
            get {
                return ResourceManager.GetString("PlatoonBackIn65Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back in &apos;65.
        /// </summary>
        public static string PlatoonBackIn65Title {
            get {
                return ResourceManager.GetString("PlatoonBackIn65Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Everyone tagged you (or at least more than 1 player did).
        /// </summary>
        public static string PlatoonBadVibesDescription {
            get {
                return ResourceManager.GetString("PlatoonBadVibesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad Vibes.
        /// </summary>
        public static string PlatoonBadVibesTitle {
            get {
                return ResourceManager.GetString("PlatoonBadVibesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}/{1} Captures.
        /// </summary>
        public static string PlatoonCaptures {
            get {
                return ResourceManager.GetString("PlatoonCaptures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Platoon is a laser-tag themed objective mode. The playing field is divided into several regions with flags located in those regions. These flags can be neutral, or controlled by either red or green team. The set of the controlled flags awards a multiplier. Get tagged? You respawn in your team&apos;s base.  The game ends when the time expires. The team with the most applied multipliers to their points wins..
        /// </summary>
        public static string PlatoonDescription {
            get {
                return ResourceManager.GetString("PlatoonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Participate in your first Platoon game!.
        /// </summary>
        public static string PlatoonFirstTimeDescription {
            get {
                return ResourceManager.GetString("PlatoonFirstTimeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Platoon.
        /// </summary>
        public static string PlatoonFirstTimeTitle {
            get {
                return ResourceManager.GetString("PlatoonFirstTimeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horrible, cant recommend.
        /// </summary>
        public static string PlatoonFreeYourMindDescription {
            get {
                return ResourceManager.GetString("PlatoonFreeYourMindDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free your mind.
        /// </summary>
        public static string PlatoonFreeYourMindTitle {
            get {
                return ResourceManager.GetString("PlatoonFreeYourMindTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grunts shot more times than there were AK47&apos;s fired during the Vietnam War (Not true. No idea if this is achievable or not).
        /// </summary>
        public static string PlatoonGruntsDescription {
            get {
                return ResourceManager.GetString("PlatoonGruntsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grunts.
        /// </summary>
        public static string PlatoonGruntsTitle {
            get {
                return ResourceManager.GetString("PlatoonGruntsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I AM REALITY.
        /// </summary>
        public static string PlatoonIAmRealityDescription {
            get {
                return ResourceManager.GetString("PlatoonIAmRealityDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I Am Reality.
        /// </summary>
        public static string PlatoonIAmRealityTitle {
            get {
                return ResourceManager.GetString("PlatoonIAmRealityTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You tagged, and were tagged, by each enemy player during the game. The little cross hair logo is a callback to the target that popped up when sergeant barnes was shot..
        /// </summary>
        public static string PlatoonImpossibilityOfReasonDescription {
            get {
                return ResourceManager.GetString("PlatoonImpossibilityOfReasonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impossibility of Reason.
        /// </summary>
        public static string PlatoonImpossibilityOfReasonTitle {
            get {
                return ResourceManager.GetString("PlatoonImpossibilityOfReasonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The battlefield is full of thick jungle growth that makes visibility more difficult. Move cent. 35 rewards players that completed a platoon game that was played in 15% light or less.
        /// </summary>
        public static string PlatoonInTheBushDescription {
            get {
                return ResourceManager.GetString("PlatoonInTheBushDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In the bush.
        /// </summary>
        public static string PlatoonInTheBushTitle {
            get {
                return ResourceManager.GetString("PlatoonInTheBushTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are teaching the lord how he can rack up kills (again, this is a real mission).
        /// </summary>
        public static string PlatoonMasterDescription {
            get {
                return ResourceManager.GetString("PlatoonMasterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master.
        /// </summary>
        public static string PlatoonMasterTitle {
            get {
                return ResourceManager.GetString("PlatoonMasterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The player with the most points, by team, total..
        /// </summary>
        public static string PlatoonMvpDescription {
            get {
                return ResourceManager.GetString("PlatoonMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MVP.
        /// </summary>
        public static string PlatoonMvpTitle {
            get {
                return ResourceManager.GetString("PlatoonMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Participate in the first round that the scorekeeper identifies as Sergeant Barnes..
        /// </summary>
        public static string PlatoonSgtBarnesDescription {
            get {
                return ResourceManager.GetString("PlatoonSgtBarnesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sergeant Barnes.
        /// </summary>
        public static string PlatoonSgtBarnesTitle {
            get {
                return ResourceManager.GetString("PlatoonSgtBarnesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A salty player >:(.
        /// </summary>
        public static string PlatoonTakeThePainDescription {
            get {
                return ResourceManager.GetString("PlatoonTakeThePainDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Take The Pain.
        /// </summary>
        public static string PlatoonTakeThePainTitle {
            get {
                return ResourceManager.GetString("PlatoonTakeThePainTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}/2.
        /// </summary>
        public static string PlatoonTwoThirds {
            get {
                return ResourceManager.GetString("PlatoonTwoThirds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You achievements earned count towards non-platoon specific mode awards.
        /// </summary>
        public static string PlatoonVeteranDescription {
            get {
                return ResourceManager.GetString("PlatoonVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Veteran.
        /// </summary>
        public static string PlatoonVeteranTitle {
            get {
                return ResourceManager.GetString("PlatoonVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your team should feel proud for this win. NNNNNOOOOOOBBBBS.
        /// </summary>
        public static string PlatoonVictoryDescription {
            get {
                return ResourceManager.GetString("PlatoonVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Victory.
        /// </summary>
        public static string PlatoonVictoryTitle {
            get {
                return ResourceManager.GetString("PlatoonVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You participated in a platoon game that you already knew about. Woah you have a ton of friends. NOOBS.
        /// </summary>
        public static string PlatoonYouVolunteeredForThisDescription {
            get {
                return ResourceManager.GetString("PlatoonYouVolunteeredForThisDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You Volunteered For This.
        /// </summary>
        public static string PlatoonYouVolunteeredForThisTitle {
            get {
                return ResourceManager.GetString("PlatoonYouVolunteeredForThisTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play Comment.
        /// </summary>
        public static string PlayComment {
            get {
                return ResourceManager.GetString("PlayComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player.
        /// </summary>
        public static string Player {
            get {
                return ResourceManager.GetString("Player", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player account not accepted..
        /// </summary>
        public static string PlayerAccountNotAccepted {
            get {
                return ResourceManager.GetString("PlayerAccountNotAccepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Accounts.
        /// </summary>
        public static string PlayerAccounts {
            get {
                return ResourceManager.GetString("PlayerAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Achievements.
        /// </summary>
        public static string PlayerAchievements {
            get {
                return ResourceManager.GetString("PlayerAchievements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are already friends with this player..
        /// </summary>
        public static string PlayerAlreadyFriended {
            get {
                return ResourceManager.GetString("PlayerAlreadyFriended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Assignment.
        /// </summary>
        public static string PlayerAssignment {
            get {
                return ResourceManager.GetString("PlayerAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player has disabled friend requests..
        /// </summary>
        public static string PlayerDisabledFriendRequests {
            get {
                return ResourceManager.GetString("PlayerDisabledFriendRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string PlayerDisplayNone {
            get {
                return ResourceManager.GetString("PlayerDisplayNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Eliminated.
        /// </summary>
        public static string PlayerEliminated {
            get {
                return ResourceManager.GetString("PlayerEliminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Filter.
        /// </summary>
        public static string PlayerFilter {
            get {
                return ResourceManager.GetString("PlayerFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player First and Last Name.
        /// </summary>
        public static string PlayerFirstLastName {
            get {
                return ResourceManager.GetString("PlayerFirstLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player First Name.
        /// </summary>
        public static string PlayerFirstName {
            get {
                return ResourceManager.GetString("PlayerFirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Friended {0}.
        /// </summary>
        public static string PlayerFriendNotificationSubjectFormat {
            get {
                return ResourceManager.GetString("PlayerFriendNotificationSubjectFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player was already assigned to a reservation..
        /// </summary>
        public static string PlayerHasExistingReservation {
            get {
                return ResourceManager.GetString("PlayerHasExistingReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player ID.
        /// </summary>
        public static string PlayerId {
            get {
                return ResourceManager.GetString("PlayerId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player is in Group.
        /// </summary>
        public static string PlayerInGroup {
            get {
                return ResourceManager.GetString("PlayerInGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}/{1} Kill-Death Ratio.
        /// </summary>
        public static string PlayerKDR {
            get {
                return ResourceManager.GetString("PlayerKDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Kills.
        /// </summary>
        public static string PlayerKills {
            get {
                return ResourceManager.GetString("PlayerKills", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Last Name.
        /// </summary>
        public static string PlayerLastName {
            get {
                return ResourceManager.GetString("PlayerLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Level.
        /// </summary>
        public static string PlayerLevel {
            get {
                return ResourceManager.GetString("PlayerLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} / {1}.
        /// </summary>
        public static string PlayerLevelPercentage {
            get {
                return ResourceManager.GetString("PlayerLevelPercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} / {1}.
        /// </summary>
        public static string PlayerLevelScore {
            get {
                return ResourceManager.GetString("PlayerLevelScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match Stats.
        /// </summary>
        public static string PlayerMatchStats {
            get {
                return ResourceManager.GetString("PlayerMatchStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Next Level.
        /// </summary>
        public static string PlayerNextLevel {
            get {
                return ResourceManager.GetString("PlayerNextLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Not Found.
        /// </summary>
        public static string PlayerNotFound {
            get {
                return ResourceManager.GetString("PlayerNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Picture.
        /// </summary>
        public static string PlayerPicture {
            get {
                return ResourceManager.GetString("PlayerPicture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Previous Level.
        /// </summary>
        public static string PlayerPreviousLevel {
            get {
                return ResourceManager.GetString("PlayerPreviousLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Profile Info.
        /// </summary>
        public static string PlayerProfileInfo {
            get {
                return ResourceManager.GetString("PlayerProfileInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Registration.
        /// </summary>
        public static string PlayerRegistration {
            get {
                return ResourceManager.GetString("PlayerRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A reservation has been made by {0}, Reservation Confirmation # {1}.
        /// </summary>
        public static string PlayerReservationNotificationKnownPayer {
            get {
                return ResourceManager.GetString("PlayerReservationNotificationKnownPayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A reservation has been made.
        /// </summary>
        public static string PlayerReservationNotificationTitle {
            get {
                return ResourceManager.GetString("PlayerReservationNotificationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A reservation has been made., Reservation Confirmation # {0}.
        /// </summary>
        public static string PlayerReservationNotificationUnknownPayer {
            get {
                return ResourceManager.GetString("PlayerReservationNotificationUnknownPayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players.
        /// </summary>
        public static string Players {
            get {
                return ResourceManager.GetString("Players", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Score.
        /// </summary>
        public static string PlayerScore {
            get {
                return ResourceManager.GetString("PlayerScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Search.
        /// </summary>
        public static string PlayerSearch {
            get {
                return ResourceManager.GetString("PlayerSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players Eliminated.
        /// </summary>
        public static string PlayersEliminated {
            get {
                return ResourceManager.GetString("PlayersEliminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Signature.
        /// </summary>
        public static string PlayerSignature {
            get {
                return ResourceManager.GetString("PlayerSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Slots.
        /// </summary>
        public static string PlayerSlots {
            get {
                return ResourceManager.GetString("PlayerSlots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Scores Per Minute.
        /// </summary>
        public static string PlayerSPM {
            get {
                return ResourceManager.GetString("PlayerSPM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players Remaining.
        /// </summary>
        public static string PlayersRemaining {
            get {
                return ResourceManager.GetString("PlayersRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players Summary.
        /// </summary>
        public static string PlayerSummary {
            get {
                return ResourceManager.GetString("PlayerSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Summary and Leaderboard.
        /// </summary>
        public static string PlayerSummaryAndLeaderboard {
            get {
                return ResourceManager.GetString("PlayerSummaryAndLeaderboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {1} / {0} Players.
        /// </summary>
        public static string PlayersWithCount {
            get {
                return ResourceManager.GetString("PlayersWithCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Player Username.
        /// </summary>
        public static string PlayerUserName {
            get {
                return ResourceManager.GetString("PlayerUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point of Sales.
        /// </summary>
        public static string PointOfSales {
            get {
                return ResourceManager.GetString("PointOfSales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point of Sales Dashboard.
        /// </summary>
        public static string PointOfSalesDashboard {
            get {
                return ResourceManager.GetString("PointOfSalesDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Points.
        /// </summary>
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to POS.
        /// </summary>
        public static string POS {
            get {
                return ResourceManager.GetString("POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Postpone.
        /// </summary>
        public static string Postpone {
            get {
                return ResourceManager.GetString("Postpone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power.
        /// </summary>
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powered by {0}.
        /// </summary>
        public static string PoweredbyTalroDor {
            get {
                return ResourceManager.GetString("PoweredbyTalroDor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Setting.
        /// </summary>
        public static string PowerSetting {
            get {
                return ResourceManager.GetString("PowerSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predator.
        /// </summary>
        public static string CalnoNex {
            get {
                return ResourceManager.GetString("CalnoNex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predator Gun.
        /// </summary>
        public static string CalnoNexGun {
            get {
                return ResourceManager.GetString("CalnoNexGun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predator Model #.
        /// </summary>
        public static string PredatorModelNumber {
            get {
                return ResourceManager.GetString("PredatorModelNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing ID Download.
        /// </summary>
        public static string PreparingIdDownload {
            get {
                return ResourceManager.GetString("PreparingIdDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing Synchronize.
        /// </summary>
        public static string PreparingSynchronize {
            get {
                return ResourceManager.GetString("PreparingSynchronize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview Lights.
        /// </summary>
        public static string PreviewLights {
            get {
                return ResourceManager.GetString("PreviewLights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview Sound.
        /// </summary>
        public static string PreviewSound {
            get {
                return ResourceManager.GetString("PreviewSound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous.
        /// </summary>
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prev.
        /// </summary>
        public static string PreviousAbbreviated {
            get {
                return ResourceManager.GetString("PreviousAbbreviated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Releases.
        /// </summary>
        public static string PreviousReleases {
            get {
                return ResourceManager.GetString("PreviousReleases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Week.
        /// </summary>
        public static string PreviousWeek {
            get {
                return ResourceManager.GetString("PreviousWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prev Wk.
        /// </summary>
        public static string PreviousWeekAbbreviated {
            get {
                return ResourceManager.GetString("PreviousWeekAbbreviated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        public static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary Card.
        /// </summary>
        public static string PrimaryCard {
            get {
                return ResourceManager.GetString("PrimaryCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary Payment Method.
        /// </summary>
        public static string PrimaryPaymentMethod {
            get {
                return ResourceManager.GetString("PrimaryPaymentMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary Sort.
        /// </summary>
        public static string PrimarySort {
            get {
                return ResourceManager.GetString("PrimarySort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printed Note.
        /// </summary>
        public static string PrintedNote {
            get {
                return ResourceManager.GetString("PrintedNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer.
        /// </summary>
        public static string Printer {
            get {
                return ResourceManager.GetString("Printer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The printer encountered an error while trying to print your receipt.  Please call {0} for further assistance..
        /// </summary>
        public static string PrinterError {
            get {
                return ResourceManager.GetString("PrinterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The printer is currently offline, please try again or contact staff for further help..
        /// </summary>
        public static string PrinterOffline {
            get {
                return ResourceManager.GetString("PrinterOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer Options.
        /// </summary>
        public static string PrinterOptions {
            get {
                return ResourceManager.GetString("PrinterOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The printer is out of paper.  Please call {0} for further assistance..
        /// </summary>
        public static string PrinterOutOfPaper {
            get {
                return ResourceManager.GetString("PrinterOutOfPaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The printer is out of paper or there is a jam.  Please call {0} for further assistance..
        /// </summary>
        public static string PrinterPaperJammed {
            get {
                return ResourceManager.GetString("PrinterPaperJammed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printers.
        /// </summary>
        public static string Printers {
            get {
                return ResourceManager.GetString("Printers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Match Page.
        /// </summary>
        public static string PrintMatchPage {
            get {
                return ResourceManager.GetString("PrintMatchPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Options.
        /// </summary>
        public static string PrintOptions {
            get {
                return ResourceManager.GetString("PrintOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Escaped Prisoners.
        /// </summary>
        public static string PrisonersEscaped {
            get {
                return ResourceManager.GetString("PrisonersEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Reservations require at least 5 players..
        /// </summary>
        public static string PrivateSessionMinimum {
            get {
                return ResourceManager.GetString("PrivateSessionMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Session Reserved.
        /// </summary>
        public static string PrivateSessionReserved {
            get {
                return ResourceManager.GetString("PrivateSessionReserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing.
        /// </summary>
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing Refund.
        /// </summary>
        public static string ProcessingRefund {
            get {
                return ResourceManager.GetString("ProcessingRefund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process Reservation.
        /// </summary>
        public static string ProcessReservation {
            get {
                return ResourceManager.GetString("ProcessReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product Insert.
        /// </summary>
        public static string ProductInsert {
            get {
                return ResourceManager.GetString("ProductInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profanity not accepted..
        /// </summary>
        public static string ProfanityDetectedErrorMessage {
            get {
                return ResourceManager.GetString("ProfanityDetectedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Professional.
        /// </summary>
        public static string Professional {
            get {
                return ResourceManager.GetString("Professional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profit.
        /// </summary>
        public static string Profit {
            get {
                return ResourceManager.GetString("Profit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projected.
        /// </summary>
        public static string Projected {
            get {
                return ResourceManager.GetString("Projected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Renewal Lost.
        /// </summary>
        public static string ProjectedLostRenewalsFormat {
            get {
                return ResourceManager.GetString("ProjectedLostRenewalsFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projected Renewals.
        /// </summary>
        public static string ProjectedRenewals {
            get {
                return ResourceManager.GetString("ProjectedRenewals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Promo.
        /// </summary>
        public static string Promo {
            get {
                return ResourceManager.GetString("Promo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Promoter.
        /// </summary>
        public static string Promoter {
            get {
                return ResourceManager.GetString("Promoter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publish Date.
        /// </summary>
        public static string PublishDate {
            get {
                return ResourceManager.GetString("PublishDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Length.
        /// </summary>
        public static string PulseLength {
            get {
                return ResourceManager.GetString("PulseLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase.
        /// </summary>
        public static string Purchase {
            get {
                return ResourceManager.GetString("Purchase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase License.
        /// </summary>
        public static string PurchaseLicense {
            get {
                return ResourceManager.GetString("PurchaseLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase Membership.
        /// </summary>
        public static string PurchaseMembership {
            get {
                return ResourceManager.GetString("PurchaseMembership", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchaser.
        /// </summary>
        public static string Purchaser {
            get {
                return ResourceManager.GetString("Purchaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchaser Email.
        /// </summary>
        public static string PurchaserEmail {
            get {
                return ResourceManager.GetString("PurchaserEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, print my reservation code after my purchase is complete..
        /// </summary>
        public static string PurchaseReservationCodeAfterSlotPurchase {
            get {
                return ResourceManager.GetString("PurchaseReservationCodeAfterSlotPurchase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchases.
        /// </summary>
        public static string Purchases {
            get {
                return ResourceManager.GetString("Purchases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q1.
        /// </summary>
        public static string Q1 {
            get {
                return ResourceManager.GetString("Q1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q2.
        /// </summary>
        public static string Q2 {
            get {
                return ResourceManager.GetString("Q2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q3.
        /// </summary>
        public static string Q3 {
            get {
                return ResourceManager.GetString("Q3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q4.
        /// </summary>
        public static string Q4 {
            get {
                return ResourceManager.GetString("Q4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1st Quarter.
        /// </summary>
        public static string Quarter1 {
            get {
                return ResourceManager.GetString("Quarter1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2nd Quarter.
        /// </summary>
        public static string Quarter2 {
            get {
                return ResourceManager.GetString("Quarter2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3rd Quarter.
        /// </summary>
        public static string Quarter3 {
            get {
                return ResourceManager.GetString("Quarter3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 4th Quarter.
        /// </summary>
        public static string Quarter4 {
            get {
                return ResourceManager.GetString("Quarter4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued.
        /// </summary>
        public static string Queued {
            get {
                return ResourceManager.GetString("Queued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queue Message.
        /// </summary>
        public static string QueueMessage {
            get {
                return ResourceManager.GetString("QueueMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queue Mission.
        /// </summary>
        public static string QueueMission {
            get {
                return ResourceManager.GetString("QueueMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Links.
        /// </summary>
        public static string QuickLinks {
            get {
                return ResourceManager.GetString("QuickLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Pay.
        /// </summary>
        public static string QuickPay {
            get {
                return ResourceManager.GetString("QuickPay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Payment Enabled.
        /// </summary>
        public static string QuickPaymentEnabled {
            get {
                return ResourceManager.GetString("QuickPaymentEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quit.
        /// </summary>
        public static string Quit {
            get {
                return ResourceManager.GetString("Quit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio or TV.
        /// </summary>
        public static string RadioOrTv {
            get {
                return ResourceManager.GetString("RadioOrTv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Random.
        /// </summary>
        public static string Random {
            get {
                return ResourceManager.GetString("Random", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rangers Remaining.
        /// </summary>
        public static string RangersRemaining {
            get {
                return ResourceManager.GetString("RangersRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank.
        /// </summary>
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranked.
        /// </summary>
        public static string Ranked {
            get {
                return ResourceManager.GetString("Ranked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranked Game Play.
        /// </summary>
        public static string RankedGamePlay {
            get {
                return ResourceManager.GetString("RankedGamePlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranked Games.
        /// </summary>
        public static string RankedGames {
            get {
                return ResourceManager.GetString("RankedGames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranked Sessions.
        /// </summary>
        public static string RankedSessions {
            get {
                return ResourceManager.GetString("RankedSessions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranked {0}.
        /// </summary>
        public static string RankedTeamTitleFormat {
            get {
                return ResourceManager.GetString("RankedTeamTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rating.
        /// </summary>
        public static string Rating {
            get {
                return ResourceManager.GetString("Rating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio.
        /// </summary>
        public static string Ratio {
            get {
                return ResourceManager.GetString("Ratio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready.
        /// </summary>
        public static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reaper.
        /// </summary>
        public static string Reaper {
            get {
                return ResourceManager.GetString("Reaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players who earn this award will have been designated player of the round for an entire team at least 4 times..
        /// </summary>
        public static string ReaperDeathDescription {
            get {
                return ResourceManager.GetString("ReaperDeathDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Death.
        /// </summary>
        public static string ReaperDeathTitle {
            get {
                return ResourceManager.GetString("ReaperDeathTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End the Reaping or ride it out. Eliminate all players in order to obtain the tokens needed to accomplish your goal in this collaborative game mode..
        /// </summary>
        public static string ReaperDescription {
            get {
                return ResourceManager.GetString("ReaperDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Players who victor this mode will have a modifier of +7 against punishments that are based on round number, degrade score, or degrade race score..
        /// </summary>
        public static string ReaperFamineDescription {
            get {
                return ResourceManager.GetString("ReaperFamineDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Famine.
        /// </summary>
        public static string ReaperFamineTitle {
            get {
                return ResourceManager.GetString("ReaperFamineTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are the MVP 3 times during a Reaper game..
        /// </summary>
        public static string ReaperMvpDescription {
            get {
                return ResourceManager.GetString("ReaperMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MVP.
        /// </summary>
        public static string ReaperMvpTitle {
            get {
                return ResourceManager.GetString("ReaperMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether the track is completed, your team collects the number of pestillent deaths needed to complete the level..
        /// </summary>
        public static string ReaperPestilenceDescription {
            get {
                return ResourceManager.GetString("ReaperPestilenceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pestilence.
        /// </summary>
        public static string ReaperPestilenceTitle {
            get {
                return ResourceManager.GetString("ReaperPestilenceTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You experience death with class, but at the rate of a veteran. Over 65% of the players eliminated while you are in the game in any mode award count towards veteran status..
        /// </summary>
        public static string ReaperVeteranDescription {
            get {
                return ResourceManager.GetString("ReaperVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Veteran.
        /// </summary>
        public static string ReaperVeteranTitle {
            get {
                return ResourceManager.GetString("ReaperVeteranTitle", resourceCulture);
            }
        }
    }
}
