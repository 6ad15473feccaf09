namespace PelbeNo.Common.Languages {
    using System;
    
    
    public partial class DisplayResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Captured.
        /// </summary>
        public static string Captured {
            get {
                return ResourceManager.GetString("Captured", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Captures.
        /// </summary>
        public static string Captures {
            get {
                return ResourceManager.GetString("Captures", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Capturing....
        /// </summary>
        public static string Capturing {
            get {
                return ResourceManager.GetString("Capturing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card.
        /// </summary>
        public static string Card {
            get {
                return ResourceManager.GetString("Card", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card Confirmation Code.
        /// </summary>
        public static string CardCode {
            get {
                return ResourceManager.GetString("CardCode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Must be greater than five characters.
        /// </summary>
        public static string CardCodeLengthValidation {
            get {
                return ResourceManager.GetString("CardCodeLengthValidation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card ending.
        /// </summary>
        public static string CardEnding {
            get {
                return ResourceManager.GetString("CardEnding", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card Ending In ....
        /// </summary>
        public static string CardEndingIn {
            get {
                return ResourceManager.GetString("CardEndingIn", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cardholder&apos;s Name.
        /// </summary>
        public static string CardHoldersName {
            get {
                return ResourceManager.GetString("CardHoldersName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cardholder&apos;s name.
        /// </summary>
        public static string CardHoldersNamePlaceholder {
            get {
                return ResourceManager.GetString("CardHoldersNamePlaceholder", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to This card is already in use..
        /// </summary>
        public static string CardInUseValidationMessage {
            get {
                return ResourceManager.GetString("CardInUseValidationMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card Number.
        /// </summary>
        public static string CardNumber {
            get {
                return ResourceManager.GetString("CardNumber", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CardPointe.
        /// </summary>
        public static string CardPointe {
            get {
                return ResourceManager.GetString("CardPointe", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clover payment processor for non-EMV payments.
        /// </summary>
        public static string CardPresentGatewayProcessorDescription {
            get {
                return ResourceManager.GetString("CardPresentGatewayProcessorDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card Swipe Processor.
        /// </summary>
        public static string CardPresentGatewayProcessorTitle {
            get {
                return ResourceManager.GetString("CardPresentGatewayProcessorTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card not read correctly, try another swipe.
        /// </summary>
        public static string CardReadInvalid {
            get {
                return ResourceManager.GetString("CardReadInvalid", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cards Remaining.
        /// </summary>
        public static string CardRemaining {
            get {
                return ResourceManager.GetString("CardRemaining", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Card replacement request timed out..
        /// </summary>
        public static string CardReplacementTimeout {
            get {
                return ResourceManager.GetString("CardReplacementTimeout", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to This card id not recognized by the system, try another..
        /// </summary>
        public static string CardReplacementUnrecognizedUser {
            get {
                return ResourceManager.GetString("CardReplacementUnrecognizedUser", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CardSwipers - ICE.
        /// </summary>
        public static string CardSwiperICE {
            get {
                return ResourceManager.GetString("CardSwiperICE", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CardSwipers - KIOSK.
        /// </summary>
        public static string CardSwiperKiosk {
            get {
                return ResourceManager.GetString("CardSwiperKiosk", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CardSwipers - Setup.
        /// </summary>
        public static string CardSwiperSetup {
            get {
                return ResourceManager.GetString("CardSwiperSetup", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Carousel.
        /// </summary>
        public static string Carousel {
            get {
                return ResourceManager.GetString("Carousel", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Carousel Settings.
        /// </summary>
        public static string CarouselSettings {
            get {
                return ResourceManager.GetString("CarouselSettings", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Carrying {0} Flags....
        /// </summary>
        public static string CarryingFlags {
            get {
                return ResourceManager.GetString("CarryingFlags", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cash.
        /// </summary>
        public static string Cash {
            get {
                return ResourceManager.GetString("Cash", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cash Accounting.
        /// </summary>
        public static string CashAccounting {
            get {
                return ResourceManager.GetString("CashAccounting", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cashier.
        /// </summary>
        public static string Cashier {
            get {
                return ResourceManager.GetString("Cashier", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cash Payment.
        /// </summary>
        public static string CashPayment {
            get {
                return ResourceManager.GetString("CashPayment", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cash Refund.
        /// </summary>
        public static string CashRefund {
            get {
                return ResourceManager.GetString("CashRefund", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CCM Settings.
        /// </summary>
        public static string CcmSettings {
            get {
                return ResourceManager.GetString("CcmSettings", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CCM User Manual.
        /// </summary>
        public static string CcmUserManual {
            get {
                return ResourceManager.GetString("CcmUserManual", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Earn a total of $100,000 over your lifetime..
        /// </summary>
        public static string ChallengeClub100000Description {
            get {
                return ResourceManager.GetString("ChallengeClub100000Description", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Club $100,000.
        /// </summary>
        public static string ChallengeClub100000Title {
            get {
                return ResourceManager.GetString("ChallengeClub100000Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Earn a total of $10,000 over your lifetime..
        /// </summary>
        public static string ChallengeClub10000Description {
            get {
                return ResourceManager.GetString("ChallengeClub10000Description", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Club $10,000.
        /// </summary>
        public static string ChallengeClub10000Title {
            get {
                return ResourceManager.GetString("ChallengeClub10000Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Earn a total of $50,000 over your lifetime..
        /// </summary>
        public static string ChallengeClub50000Description {
            get {
                return ResourceManager.GetString("ChallengeClub50000Description", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Club $50,000.
        /// </summary>
        public static string ChallengeClub50000Title {
            get {
                return ResourceManager.GetString("ChallengeClub50000Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Have a day at the beach..
        /// </summary>
        public static string ChallengeDayAtTheBeachDescription {
            get {
                return ResourceManager.GetString("ChallengeDayAtTheBeachDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to A Day At The Beach.
        /// </summary>
        public static string ChallengeDayAtTheBeachTitle {
            get {
                return ResourceManager.GetString("ChallengeDayAtTheBeachTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play a game lanes only with just one shot..
        /// </summary>
        public static string ChallengeDueProcessWithABulletDescription {
            get {
                return ResourceManager.GetString("ChallengeDueProcessWithABulletDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Due Process With A Bullet.
        /// </summary>
        public static string ChallengeDueProcessWithABulletTitle {
            get {
                return ResourceManager.GetString("ChallengeDueProcessWithABulletTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play 100 games in a free or tournament format over your lifetime..
        /// </summary>
        public static string ChallengeEliteKillClubDescription {
            get {
                return ResourceManager.GetString("ChallengeEliteKillClubDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Elite Kill Club.
        /// </summary>
        public static string ChallengeEliteKillClubTitle {
            get {
                return ResourceManager.GetString("ChallengeEliteKillClubTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Both players kill alternating shots until one member kills twice in a row..
        /// </summary>
        public static string ChallengeGoodBadImTheGuyWithTheGunDescription {
            get {
                return ResourceManager.GetString("ChallengeGoodBadImTheGuyWithTheGunDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Good, Bad, I&apos;m The Guy With The Gun!.
        /// </summary>
        public static string ChallengeGoodBadImTheGuyWithTheGunTitle {
            get {
                return ResourceManager.GetString("ChallengeGoodBadImTheGuyWithTheGunTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play just one shot per frame in a game over your lifetime..
        /// </summary>
        public static string ChallengeIAintGotTimeToBleedDescription {
            get {
                return ResourceManager.GetString("ChallengeIAintGotTimeToBleedDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to I Ain&apos;t Got Time To Bleed.
        /// </summary>
        public static string ChallengeIAintGotTimeToBleedTitle {
            get {
                return ResourceManager.GetString("ChallengeIAintGotTimeToBleedTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play and win 5 games over your lifetime..
        /// </summary>
        public static string ChallengeIAmLegendDescription {
            get {
                return ResourceManager.GetString("ChallengeIAmLegendDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to I Am Legend.
        /// </summary>
        public static string ChallengeIAmLegendTitle {
            get {
                return ResourceManager.GetString("ChallengeIAmLegendTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play and win 10,000 games over your lifetime..
        /// </summary>
        public static string ChallengeIDoNotFearFailureDescription {
            get {
                return ResourceManager.GetString("ChallengeIDoNotFearFailureDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to I Do Not Fear Failure.
        /// </summary>
        public static string ChallengeIDoNotFearFailureTitle {
            get {
                return ResourceManager.GetString("ChallengeIDoNotFearFailureTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play a game lanes only without a single missed shot..
        /// </summary>
        public static string ChallengeINeverMissDescription {
            get {
                return ResourceManager.GetString("ChallengeINeverMissDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to I Never Miss!.
        /// </summary>
        public static string ChallengeINeverMissTitle {
            get {
                return ResourceManager.GetString("ChallengeINeverMissTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Win gold and platinum medals for 30 straight days of competition..
        /// </summary>
        public static string ChallengeISeeDeadPeopleEverywhereDescription {
            get {
                return ResourceManager.GetString("ChallengeISeeDeadPeopleEverywhereDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to I See Dead People Everywhere.
        /// </summary>
        public static string ChallengeISeeDeadPeopleEverywhereTitle {
            get {
                return ResourceManager.GetString("ChallengeISeeDeadPeopleEverywhereTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play 1,000 games in a free or tournament format over your lifetime..
        /// </summary>
        public static string ChallengeLegendaryKillClubDescription {
            get {
                return ResourceManager.GetString("ChallengeLegendaryKillClubDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Legendary Kill Club.
        /// </summary>
        public static string ChallengeLegendaryKillClubTitle {
            get {
                return ResourceManager.GetString("ChallengeLegendaryKillClubTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Lv. .
        /// </summary>
        public static string ChallengeLevel {
            get {
                return ResourceManager.GetString("ChallengeLevel", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Fire all 30 flags on your way back..
        /// </summary>
        public static string ChallengeOutOfBubblegumDescription {
            get {
                return ResourceManager.GetString("ChallengeOutOfBubblegumDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Out Of Bubblegum.
        /// </summary>
        public static string ChallengeOutOfBubblegumTitle {
            get {
                return ResourceManager.GetString("ChallengeOutOfBubblegumTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play against 25 enemies with this callsign..
        /// </summary>
        public static string ChallengerVsChallengerKills {
            get {
                return ResourceManager.GetString("ChallengerVsChallengerKills", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Kill 5 players with one grenade..
        /// </summary>
        public static string ChallengeSayHelloToMyLittleFriendDescription {
            get {
                return ResourceManager.GetString("ChallengeSayHelloToMyLittleFriendDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Say Hello To My Little Friend.
        /// </summary>
        public static string ChallengeSayHelloToMyLittleFriendTitle {
            get {
                return ResourceManager.GetString("ChallengeSayHelloToMyLittleFriendTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Have a mission where nobody respawns..
        /// </summary>
        public static string ChallengeSmellsLikeVictoryDescription {
            get {
                return ResourceManager.GetString("ChallengeSmellsLikeVictoryDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Smells Like Victory.
        /// </summary>
        public static string ChallengeSmellsLikeVictoryTitle {
            get {
                return ResourceManager.GetString("ChallengeSmellsLikeVictoryTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Challenge System.
        /// </summary>
        public static string ChallengeSystem {
            get {
                return ResourceManager.GetString("ChallengeSystem", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Challenge System Enabled!.
        /// </summary>
        public static string ChallengeSystemEnabled {
            get {
                return ResourceManager.GetString("ChallengeSystemEnabled", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Play 500 games in a free or tournament format over your lifetime..
        /// </summary>
        public static string ChallengeVeteranKillClubDescription {
            get {
                return ResourceManager.GetString("ChallengeVeteranKillClubDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Veteran Kill Club.
        /// </summary>
        public static string ChallengeVeteranKillClubTitle {
            get {
                return ResourceManager.GetString("ChallengeVeteranKillClubTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Demand credentials when playing 10 new players..
        /// </summary>
        public static string ChallengeWhatIsYourProfessionDescription {
            get {
                return ResourceManager.GetString("ChallengeWhatIsYourProfessionDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to What Is Your Profession?.
        /// </summary>
        public static string ChallengeWhatIsYourProfessionTitle {
            get {
                return ResourceManager.GetString("ChallengeWhatIsYourProfessionTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Score a double knife kill..
        /// </summary>
        public static string ChallengeYippeeKiYayDescription {
            get {
                return ResourceManager.GetString("ChallengeYippeeKiYayDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Yippee Ki Yay.
        /// </summary>
        public static string ChallengeYippeeKiYayTitle {
            get {
                return ResourceManager.GetString("ChallengeYippeeKiYayTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Color.
        /// </summary>
        public static string ChangeColor {
            get {
                return ResourceManager.GetString("ChangeColor", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Due.
        /// </summary>
        public static string ChangeDue {
            get {
                return ResourceManager.GetString("ChangeDue", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Email.
        /// </summary>
        public static string ChangeEmail {
            get {
                return ResourceManager.GetString("ChangeEmail", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Fund.
        /// </summary>
        public static string ChangeFund {
            get {
                return ResourceManager.GetString("ChangeFund", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Image.
        /// </summary>
        public static string ChangeImage {
            get {
                return ResourceManager.GetString("ChangeImage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Log.
        /// </summary>
        public static string ChangeLog {
            get {
                return ResourceManager.GetString("ChangeLog", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Password.
        /// </summary>
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change Player Picture.
        /// </summary>
        public static string ChangePlayerPicture {
            get {
                return ResourceManager.GetString("ChangePlayerPicture", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change to Ice Mode.
        /// </summary>
        public static string ChangeToIceMode {
            get {
                return ResourceManager.GetString("ChangeToIceMode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change to Kiosk Mode.
        /// </summary>
        public static string ChangeToKioskMode {
            get {
                return ResourceManager.GetString("ChangeToKioskMode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Channels.
        /// </summary>
        public static string Channels {
            get {
                return ResourceManager.GetString("Channels", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Checking for internet....
        /// </summary>
        public static string CheckingForInternet {
            get {
                return ResourceManager.GetString("CheckingForInternet", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Chest.
        /// </summary>
        public static string Chest {
            get {
                return ResourceManager.GetString("Chest", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Chip.
        /// </summary>
        public static string Chip {
            get {
                return ResourceManager.GetString("Chip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Chip fallback, swipe card.
        /// </summary>
        public static string ChipFallBackSwipe {
            get {
                return ResourceManager.GetString("ChipFallBackSwipe", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Difficulty.
        /// </summary>
        public static string ChooseDifficulty {
            get {
                return ResourceManager.GetString("ChooseDifficulty", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Group....
        /// </summary>
        public static string ChooseGroup {
            get {
                return ResourceManager.GetString("ChooseGroup", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Location....
        /// </summary>
        public static string ChooseLocation {
            get {
                return ResourceManager.GetString("ChooseLocation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose a Membership.
        /// </summary>
        public static string ChooseMembership {
            get {
                return ResourceManager.GetString("ChooseMembership", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose a Membership Package With Payment.
        /// </summary>
        public static string ChooseMembershipPayment {
            get {
                return ResourceManager.GetString("ChooseMembershipPayment", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Session.
        /// </summary>
        public static string ChooseSession {
            get {
                return ResourceManager.GetString("ChooseSession", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Session Payment.
        /// </summary>
        public static string ChooseSessionPayment {
            get {
                return ResourceManager.GetString("ChooseSessionPayment", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose your Mode.
        /// </summary>
        public static string ChooseYourMode {
            get {
                return ResourceManager.GetString("ChooseYourMode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Choose Your Region.
        /// </summary>
        public static string ChooseYourRegion {
            get {
                return ResourceManager.GetString("ChooseYourRegion", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Church/School Marketing.
        /// </summary>
        public static string ChurchSchoolMarketing {
            get {
                return ResourceManager.GetString("ChurchSchoolMarketing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Class.
        /// </summary>
        public static string Class {
            get {
                return ResourceManager.GetString("Class", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Classification.
        /// </summary>
        public static string Classification {
            get {
                return ResourceManager.GetString("Classification", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cleanliness.
        /// </summary>
        public static string Cleanliness {
            get {
                return ResourceManager.GetString("Cleanliness", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Please rate the cleanliness of the facility 1-5.
        /// </summary>
        public static string CleanlinessComment {
            get {
                return ResourceManager.GetString("CleanlinessComment", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clear Order.
        /// </summary>
        public static string ClearOrder {
            get {
                return ResourceManager.GetString("ClearOrder", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clear Sync.
        /// </summary>
        public static string ClearSync {
            get {
                return ResourceManager.GetString("ClearSync", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clear Target Scores.
        /// </summary>
        public static string ClearTargetScores {
            get {
                return ResourceManager.GetString("ClearTargetScores", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click Here if you already have and account.
        /// </summary>
        public static string ClickHereExistingUser {
            get {
                return ResourceManager.GetString("ClickHereExistingUser", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click Here to Login.
        /// </summary>
        public static string ClickHereToLoginMessage {
            get {
                return ResourceManager.GetString("ClickHereToLoginMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click here to send friend request.
        /// </summary>
        public static string ClickHereToSendFriendRequest {
            get {
                return ResourceManager.GetString("ClickHereToSendFriendRequest", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click Here to Sign Up.
        /// </summary>
        public static string ClickHereToSignUp {
            get {
                return ResourceManager.GetString("ClickHereToSignUp", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click here to view your reservations.
        /// </summary>
        public static string ClickHereToViewYourReservations {
            get {
                return ResourceManager.GetString("ClickHereToViewYourReservations", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click
        ///to Assign.
        /// </summary>
        public static string ClickToAssign {
            get {
                return ResourceManager.GetString("ClickToAssign", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Click
        ///to Stop.
        /// </summary>
        public static string ClickToStop {
            get {
                return ResourceManager.GetString("ClickToStop", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Client Info Update.
        /// </summary>
        public static string ClientInfoUpdate {
            get {
                return ResourceManager.GetString("ClientInfoUpdate", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clipboard.
        /// </summary>
        public static string Clipboard {
            get {
                return ResourceManager.GetString("Clipboard", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Clock Setting.
        /// </summary>
        public static string ClockSetting {
            get {
                return ResourceManager.GetString("ClockSetting", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Close Shift.
        /// </summary>
        public static string CloseShift {
            get {
                return ResourceManager.GetString("CloseShift", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cloud Data Storage.
        /// </summary>
        public static string CloudDataStorage {
            get {
                return ResourceManager.GetString("CloudDataStorage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CO2 Capacity.
        /// </summary>
        public static string CO2Capacity {
            get {
                return ResourceManager.GetString("CO2Capacity", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Number of cartridges that are available after usage today out of 9. Based on {0} cartridges.
        /// </summary>
        public static string CO2CapacityExplanation {
            get {
                return ResourceManager.GetString("CO2CapacityExplanation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to CO2 Refill Station.
        /// </summary>
        public static string Co2RefillStation {
            get {
                return ResourceManager.GetString("Co2RefillStation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Code ending with.
        /// </summary>
        public static string CodeEndingWith {
            get {
                return ResourceManager.GetString("CodeEndingWith", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to We&apos;re sorry you have exceeded the redeem codes for this time period..
        /// </summary>
        public static string CodeLimitExceeded {
            get {
                return ResourceManager.GetString("CodeLimitExceeded", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Code not valid.
        /// </summary>
        public static string CodeNotValid {
            get {
                return ResourceManager.GetString("CodeNotValid", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Redeem Code.
        /// </summary>
        public static string CodePlaceholder {
            get {
                return ResourceManager.GetString("CodePlaceholder", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Codes.
        /// </summary>
        public static string Codes {
            get {
                return ResourceManager.GetString("Codes", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Codes can only purchase one regular weapon slot..
        /// </summary>
        public static string CodesCanOnlyPurchaseOneSlot {
            get {
                return ResourceManager.GetString("CodesCanOnlyPurchaseOneSlot", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Codes must be redeemed on assigned players.
        /// </summary>
        public static string CodesMustBeRedeemedOnAssignedPlayers {
            get {
                return ResourceManager.GetString("CodesMustBeRedeemedOnAssignedPlayers", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Codes not accepted at sessions.
        /// </summary>
        public static string CodesNotAcceptedAtSession {
            get {
                return ResourceManager.GetString("CodesNotAcceptedAtSession", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to College.
        /// </summary>
        public static string College {
            get {
                return ResourceManager.GetString("College", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Combat Service Dashboard.
        /// </summary>
        public static string CombatServiceDashboard {
            get {
                return ResourceManager.GetString("CombatServiceDashboard", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Combat Services.
        /// </summary>
        public static string CombatServices {
            get {
                return ResourceManager.GetString("CombatServices", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Command Center Module.
        /// </summary>
        public static string CommandCenterModule {
            get {
                return ResourceManager.GetString("CommandCenterModule", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Command Center Module (Ethernet).
        /// </summary>
        public static string CommandCenterModuleEthernet {
            get {
                return ResourceManager.GetString("CommandCenterModuleEthernet", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Command Center Modules.
        /// </summary>
        public static string CommandCenterModules {
            get {
                return ResourceManager.GetString("CommandCenterModules", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Commando.
        /// </summary>
        public static string Commando {
            get {
                return ResourceManager.GetString("Commando", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Commit.
        /// </summary>
        public static string Commit {
            get {
                return ResourceManager.GetString("Commit", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Communication.
        /// </summary>
        public static string Communication {
            get {
                return ResourceManager.GetString("Communication", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Communication lost, please check the device and your Internet connection..
        /// </summary>
        public static string CommunicationLostCheckDevice {
            get {
                return ResourceManager.GetString("CommunicationLostCheckDevice", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Communication Processor.
        /// </summary>
        public static string CommunicationProcessor {
            get {
                return ResourceManager.GetString("CommunicationProcessor", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Companies.
        /// </summary>
        public static string Companies {
            get {
                return ResourceManager.GetString("Companies", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Name is already taken, please enter a different one!.
        /// </summary>
        public static string CompanyAlreadyExists {
            get {
                return ResourceManager.GetString("CompanyAlreadyExists", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company Name.
        /// </summary>
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Name Registration Complete!.
        /// </summary>
        public static string CompanyNameRegistrationComplete {
            get {
                return ResourceManager.GetString("CompanyNameRegistrationComplete", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company Overseer.
        /// </summary>
        public static string CompanyOverseer {
            get {
                return ResourceManager.GetString("CompanyOverseer", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company User.
        /// </summary>
        public static string CompanyUser {
            get {
                return ResourceManager.GetString("CompanyUser", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company User Email.
        /// </summary>
        public static string CompanyUserEmail {
            get {
                return ResourceManager.GetString("CompanyUserEmail", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to User has multiple locations assigned to them, select which location..
        /// </summary>
        public static string CompanyUserHasMultipleLocations {
            get {
                return ResourceManager.GetString("CompanyUserHasMultipleLocations", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company User Username.
        /// </summary>
        public static string CompanyUsername {
            get {
                return ResourceManager.GetString("CompanyUsername", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company Users.
        /// </summary>
        public static string CompanyUsers {
            get {
                return ResourceManager.GetString("CompanyUsers", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Company Wide.
        /// </summary>
        public static string CompanyWide {
            get {
                return ResourceManager.GetString("CompanyWide", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Complete.
        /// </summary>
        public static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Completed Matches.
        /// </summary>
        public static string CompletedMatches {
            get {
                return ResourceManager.GetString("CompletedMatches", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Completed On.
        /// </summary>
        public static string CompletedOn {
            get {
                return ResourceManager.GetString("CompletedOn", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Completed Transaction.
        /// </summary>
        public static string CompletedTransaction {
            get {
                return ResourceManager.GetString("CompletedTransaction", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Complete Software.
        /// </summary>
        public static string CompleteSoftware {
            get {
                return ResourceManager.GetString("CompleteSoftware", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Com Processor Version.
        /// </summary>
        public static string ComProcessorVersion {
            get {
                return ResourceManager.GetString("ComProcessorVersion", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Computer Name.
        /// </summary>
        public static string ComputerName {
            get {
                return ResourceManager.GetString("ComputerName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Concurrent User Limit (CUL).
        /// </summary>
        public static string ConcurrentUserLimit {
            get {
                return ResourceManager.GetString("ConcurrentUserLimit", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Configuring Next Mission.
        /// </summary>
        public static string ConfiguringNextMission {
            get {
                return ResourceManager.GetString("ConfiguringNextMission", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirmation Code does not match!.
        /// </summary>
        public static string ConfirmationCodeDoesNotMatch {
            get {
                return ResourceManager.GetString("ConfirmationCodeDoesNotMatch", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirmation sent to.
        /// </summary>
        public static string ConfirmationSentTo {
            get {
                return ResourceManager.GetString("ConfirmationSentTo", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to This action will save the money and clear the till..
        /// </summary>
        public static string ConfirmBankDepositMessage {
            get {
                return ResourceManager.GetString("ConfirmBankDepositMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm your current change fund.
        /// </summary>
        public static string ConfirmChangeFundMessage {
            get {
                return ResourceManager.GetString("ConfirmChangeFundMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm close shift, closing shift will clear the cash drawer..
        /// </summary>
        public static string ConfirmCloseShiftMessage {
            get {
                return ResourceManager.GetString("ConfirmCloseShiftMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm to remove this email address.
        /// </summary>
        public static string ConfirmDeleteEmailAddress {
            get {
                return ResourceManager.GetString("ConfirmDeleteEmailAddress", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm to delete this reservation.
        /// </summary>
        public static string ConfirmDeleteReservation {
            get {
                return ResourceManager.GetString("ConfirmDeleteReservation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Please confirm your new password.
        /// </summary>
        public static string ConfirmNewPassword {
            get {
                return ResourceManager.GetString("ConfirmNewPassword", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Confirm Password.
        /// </summary>
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to This action will save the money and clear the till..
        /// </summary>
        public static string ConfirmSafeDropMessage {
            get {
                return ResourceManager.GetString("ConfirmSafeDropMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to send the mail campaign to all selected contacts?.
        /// </summary>
        public static string ConfirmSendingMailMessages {
            get {
                return ResourceManager.GetString("ConfirmSendingMailMessages", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to unsubsrcibe?.
        /// </summary>
        public static string ConfirmUnsubscribeMessage {
            get {
                return ResourceManager.GetString("ConfirmUnsubscribeMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Congratulations, you leveled up!.
        /// </summary>
        public static string CongratsLeveledMessage {
            get {
                return ResourceManager.GetString("CongratsLeveledMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connected Controllers.
        /// </summary>
        public static string ConnectedControllers {
            get {
                return ResourceManager.GetString("ConnectedControllers", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connected Devices.
        /// </summary>
        public static string ConnectedDevices {
            get {
                return ResourceManager.GetString("ConnectedDevices", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connected EMV Readers.
        /// </summary>
        public static string ConnectedEMVReaders {
            get {
                return ResourceManager.GetString("ConnectedEMVReaders", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connected Modules.
        /// </summary>
        public static string ConnectedModules {
            get {
                return ResourceManager.GetString("ConnectedModules", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connected Printers.
        /// </summary>
        public static string ConnectedPrinters {
            get {
                return ResourceManager.GetString("ConnectedPrinters", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Consumed Date Time.
        /// </summary>
        public static string ConsumedDateTime {
            get {
                return ResourceManager.GetString("ConsumedDateTime", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Contact Information.
        /// </summary>
        public static string ContactInformation {
            get {
                return ResourceManager.GetString("ContactInformation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enter the email address and message in the appropriate fields below, and we&apos;ll contact you soon..
        /// </summary>
        public static string ContactInformationDescription {
            get {
                return ResourceManager.GetString("ContactInformationDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Contactless.
        /// </summary>
        public static string Contactless {
            get {
                return ResourceManager.GetString("Contactless", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to If you would like to speak to a representative please select from the following..
        /// </summary>
        public static string ContactUsMessage {
            get {
                return ResourceManager.GetString("ContactUsMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Continue As Guest.
        /// </summary>
        public static string ContinueAsGuest {
            get {
                return ResourceManager.GetString("ContinueAsGuest", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controller.
        /// </summary>
        public static string Controller {
            get {
                return ResourceManager.GetString("Controller", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controller Healed!.
        /// </summary>
        public static string ControllerHealedMessage {
            get {
                return ResourceManager.GetString("ControllerHealedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Player healed. Hit Points Healed: {0}.
        /// </summary>
        public static string ControllerHealedSummaryMessage {
            get {
                return ResourceManager.GetString("ControllerHealedSummaryMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controller Reloaded!.
        /// </summary>
        public static string ControllerHitMessage {
            get {
                return ResourceManager.GetString("ControllerHitMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Player hit. Hit Points Lost: {0}.
        /// </summary>
        public static string ControllerHitSummaryMessage {
            get {
                return ResourceManager.GetString("ControllerHitSummaryMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controller Killed!.
        /// </summary>
        public static string ControllerKilledMessage {
            get {
                return ResourceManager.GetString("ControllerKilledMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Player killed!.
        /// </summary>
        public static string ControllerKilledSummaryMessage {
            get {
                return ResourceManager.GetString("ControllerKilledSummaryMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controller Respawned!.
        /// </summary>
        public static string ControllerRespawnMessage {
            get {
                return ResourceManager.GetString("ControllerRespawnMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Player respawn. Times Respawned: {0}.
        /// </summary>
        public static string ControllerRespawnSummaryMessage {
            get {
                return ResourceManager.GetString("ControllerRespawnSummaryMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Controls.
        /// </summary>
        public static string Controls {
            get {
                return ResourceManager.GetString("Controls", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Available: .
        /// </summary>
        public static string ConversionAvailableX {
            get {
                return ResourceManager.GetString("ConversionAvailableX", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Used: .
        /// </summary>
        public static string ConversionsUsed {
            get {
                return ResourceManager.GetString("ConversionsUsed", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert.
        /// </summary>
        public static string Convert {
            get {
                return ResourceManager.GetString("Convert", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Request Time: {0} UTC
        ///
        ///Company: {1} ({2})
        ///Arena: {3} ({4})
        ///Device Type: {5} ({6})
        ///Device: {7}
        ///Requested By: {8}.
        /// </summary>
        public static string ConvertDeviceBodyFormat {
            get {
                return ResourceManager.GetString("ConvertDeviceBodyFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Device logged successfully!.
        /// </summary>
        public static string ConvertDeviceLoggedSuccessfully {
            get {
                return ResourceManager.GetString("ConvertDeviceLoggedSuccessfully", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert Device Request Completed.
        /// </summary>
        public static string ConvertDeviceRequestCompleted {
            get {
                return ResourceManager.GetString("ConvertDeviceRequestCompleted", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert device request submitted for {0}!.
        /// </summary>
        public static string ConvertDeviceRequestConfirmSubmitted {
            get {
                return ResourceManager.GetString("ConvertDeviceRequestConfirmSubmitted", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert Device Request Denied.
        /// </summary>
        public static string ConvertDeviceRequestDenied {
            get {
                return ResourceManager.GetString("ConvertDeviceRequestDenied", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Request to convert device is pending..
        /// </summary>
        public static string ConvertDeviceRequestIsPending {
            get {
                return ResourceManager.GetString("ConvertDeviceRequestIsPending", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert Device Requests.
        /// </summary>
        public static string ConvertDeviceRequests {
            get {
                return ResourceManager.GetString("ConvertDeviceRequests", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert Device: {0} Request.
        /// </summary>
        public static string ConvertDeviceRequestTitleFormat {
            get {
                return ResourceManager.GetString("ConvertDeviceRequestTitleFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert Device Request: {0} - {1}.
        /// </summary>
        public static string ConvertDeviceSubjectFormat {
            get {
                return ResourceManager.GetString("ConvertDeviceSubjectFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Verbage for Convert Device Requests.
        /// </summary>
        public static string ConvertDeviceVerbage {
            get {
                return ResourceManager.GetString("ConvertDeviceVerbage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Converting this device may alter the settings. It may be required to enable communication either through "communication active" from within the device or through the IR or by physically configuring the communication which could be done within the device&apos;s manual..
        /// </summary>
        public static string ConvertingDeviceMessage {
            get {
                return ResourceManager.GetString("ConvertingDeviceMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert to: .
        /// </summary>
        public static string ConvertToFormat {
            get {
                return ResourceManager.GetString("ConvertToFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Core Bell.
        /// </summary>
        public static string CoreBell {
            get {
                return ResourceManager.GetString("CoreBell", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Core Device.
        /// </summary>
        public static string CoreDevice {
            get {
                return ResourceManager.GetString("CoreDevice", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Core Device software pushes cloud data for remote control and monitoring..
        /// </summary>
        public static string CoreDeviceDescription {
            get {
                return ResourceManager.GetString("CoreDeviceDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Corporate Dashboard.
        /// </summary>
        public static string CorporateDashboard {
            get {
                return ResourceManager.GetString("CorporateDashboard", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Corporate Marketing.
        /// </summary>
        public static string CorporateMarketing {
            get {
                return ResourceManager.GetString("CorporateMarketing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Corporate Outing.
        /// </summary>
        public static string CorporateOuting {
            get {
                return ResourceManager.GetString("CorporateOuting", resourceCulture);
            }
        }
    }
}
