/*
 * Holds the placeholder tokens for values merged into email templates. Each is a public string
 * constant, mostly of the form %NAME% in upper case, and being constants they give every user one
 * shared spelling of each placeholder. The percent delimiters keep tokens apart: %ACCURACY% cannot
 * match inside %SESSIONACCURACY%, because there the word is preceded by N rather than a percent
 * sign.
 */
namespace TalroDor.Web.Data
{
    /// <summary>
    /// Definition of all possible fields that can be merged into email templates
    /// </summary>
    public static class TemplateFieldName
    {
        #region Player Session Fields
        /// <summary>
        /// Overall accuracy, paired with AccuracyChanged; the per-session figure has its own token,
        /// SessionAccuracy.
        /// </summary>
        public const string Accuracy = "%ACCURACY%";
        public const string AccuracyChanged = "%ACCURACYCHANGED%";
        /// <summary>
        /// Recent achievements fill slots 1 to 3, each with an image, link and name token; no
        /// fourth slot is defined.
        /// </summary>
        public const string AchievementRecent1Image = "%ACHIEVEMENTRECENT1IMAGE%";
        public const string AchievementRecent1Link = "%ACHIEVEMENTRECENT1LINK%";
        public const string AchievementRecent1Name = "%ACHIEVEMENTRECENT1NAME%";
        public const string AchievementRecent2Image = "%ACHIEVEMENTRECENT2IMAGE%";
        public const string AchievementRecent2Link = "%ACHIEVEMENTRECENT2LINK%";
        public const string AchievementRecent2Name = "%ACHIEVEMENTRECENT2NAME%";
        public const string AchievementRecent3Image = "%ACHIEVEMENTRECENT3IMAGE%";
        public const string AchievementRecent3Link = "%ACHIEVEMENTRECENT3LINK%";
        public const string AchievementRecent3Name = "%ACHIEVEMENTRECENT3NAME%";
        public const string Achievements = "%ACHIEVEMENTS%";
        public const string CompanyName = "%COMPANYNAME%";
        public const string CompanyUrl = "%COMPANYURL%";
        /// <summary>
        /// These three tokens describe one coupon; SurveyCoupon in the session information region
        /// is a separate token.
        /// </summary>
        public const string CouponCode = "%COUPONCODE%";
        public const string CouponDescription = "%COUPONDESCRIPTION%";
        public const string CouponExpire = "%COUPONEXPIRE%";
        public const string CurrentRankMessage = "%CURRENTRANKMESSAGE%";
        public const string DisplayActivatedFeatures = "%DISPLAYACTIVATEDFEATURES%";
        public const string DisplayDaysToExpire = "%DISPLAYDAYSTOEXPIRE%";
        public const string Dominated = "%DOMINATED%";
        public const string ExperienceGainedPercent = "%EXPERIENCEGAINEDPERCENT%";
        public const string FacilityName = "%FACILITYNAME%";
        public const string LargeLevelIconUrl = "%LARGELEVELICONURL%";
        public const string LicenseType = "%LICENSETYPE%";

        /// <summary>
        /// LocationWebsite and LocationWebsiteDisplay are distinct tokens, as are LocationState and
        /// LocationStateCode.
        /// </summary>
        public const string LocationId = "%LOCATIONID%";
        public const string LocationName = "%LOCATIONNAME%";
        public const string LocationPhone = "%LOCATIONPHONE%";
        public const string LocationWebsite = "%LOCATIONWEBSITE%";
        public const string LocationWebsiteDisplay = "%LOCATIONWEBSITEDISPLAY%";
        public const string LocationCity = "%LOCATIONCITY%";
        public const string LocationState = "%LOCATIONSTATE%";
        public const string LocationStateCode = "%LOCATIONSTATECODE%";
        public const string LocationCountryCode = "%LOCATIONCOUNTRYCODE%";
        public const string LocationZipCode = "%LOCATIONZIPCODE%";
        public const string LocationMapWebsite = "%LOCATIONMAPWEBSITE%";
        public const string LocationLatitude = "%LOCATIONLATITUDE%";
        public const string LocationLongitude = "%LOCATIONLONGITUDE%";
        public const string LocationReservationNote = "%LOCATIONRESERVATIONNOTE%";

        /// <summary>
        /// News items fill slots 1 to 3, each with an id, title and content token.
        /// </summary>
        public const string LocationNews1Id = "%LOCATIONNEWS1ID%";
        public const string LocationNews1Title = "%LOCATIONNEWS1TITLE%";
        public const string LocationNews1Content = "%LOCATIONNEWS1CONTENT%";
        public const string LocationNews2Id = "%LOCATIONNEWS2ID%";
        public const string LocationNews2Title = "%LOCATIONNEWS2TITLE%";
        public const string LocationNews2Content = "%LOCATIONNEWS2CONTENT%";
        public const string LocationNews3Id = "%LOCATIONNEWS3ID%";
        public const string LocationNews3Title = "%LOCATIONNEWS3TITLE%";
        public const string LocationNews3Content = "%LOCATIONNEWS3CONTENT%";

        public const string LocationTopPlayer1Name = "%LOCATIONTOPPLAYER1NAME%";
        public const string LocationTopPlayer1Rank = "%LOCATIONTOPPLAYER1RANK%";
        /// <summary>
        /// The constant is named PlayerId, but its token text ends in ID: %LOCATIONTOPPLAYER1ID%.
        /// Slots 2 and 3 follow the same pattern.
        /// </summary>
        public const string LocationTopPlayer1PlayerId = "%LOCATIONTOPPLAYER1ID%";
        public const string LocationTopPlayer2Name = "%LOCATIONTOPPLAYER2NAME%";
        public const string LocationTopPlayer2Rank = "%LOCATIONTOPPLAYER2RANK%";
        public const string LocationTopPlayer2PlayerId = "%LOCATIONTOPPLAYER2ID%";
        public const string LocationTopPlayer3Name = "%LOCATIONTOPPLAYER3NAME%";
        public const string LocationTopPlayer3Rank = "%LOCATIONTOPPLAYER3RANK%";
        public const string LocationTopPlayer3PlayerId = "%LOCATIONTOPPLAYER3ID%";

        /// <summary>
        /// These two carry no number and no SESSION prefix, unlike the numbered SessionNemesis and
        /// SessionDominated tokens below.
        /// </summary>
        public const string MostValuablePlayer = "%MOSTVALUABLEPLAYER%";
        public const string Nemesis = "%NEMESIS%";

        /// <summary>
        /// NextLevel and PlayerNextLevel are distinct tokens despite their similar names.
        /// </summary>
        public const string NextLevel = "%NEXTLEVEL%";
        public const string PlayerBirthDate = "%PLAYERBIRTHDATE%";
        /// <summary>
        /// The token text drops CURRENT and reads %PLAYERSCORE%.
        /// </summary>
        public const string PlayerCurrentScore = "%PLAYERSCORE%";
        /// <summary>
        /// The token text is shortened to %PLAYERFIRSTLAST%.
        /// </summary>
        public const string PlayerFirstAndLastName = "%PLAYERFIRSTLAST%";
        public const string PlayerFirstName = "%PLAYERFIRST%";
        /// <summary>
        /// The token text uses the abbreviation KDR, whereas SessionKillDeathRatio spells the words
        /// out.
        /// </summary>
        public const string PlayerKillDeathRatio = "%PLAYERKDR%";
        public const string PlayerLastName = "%PLAYERLAST%";
        public const string PlayerLevel = "%PLAYERLEVEL%";
        public const string PlayerPreviousLevel = "%PLAYERPREVIOUSLEVEL%";
        public const string PlayerNextLevel = "%PLAYERNEXTLEVEL%";
        public const string PlayerLevelPercentage = "%PLAYERLEVELPERCENTAGE%";
        public const string PlayerLevelScore = "%PLAYERLEVELSCORE%";
        public const string PlayerOverview = "%PLAYEROVERVIEW%";
        /// <summary>
        /// The token text uses SPM, whereas SessionScorePerMinute spells it out as
        /// %SESSIONSCOREPERMINUTE%.
        /// </summary>
        public const string PlayerScorePerMinute = "%PLAYERSPM%";
        public const string PlayerUserName = "%PLAYERUSERNAME%";
        public const string PlayerKills = "%PLAYERKILLS%";
        public const string PlayerId = "%PLAYERID%";
        /// <summary>
        /// Unlike the other tokens, this one and the next are lowercase and contain a colon, a
        /// space and the digit 1, so any match must use the exact text, including the space.
        /// </summary>
        public const string PlayerDisplayNone = "%player-display-none: 1%";
        /// <summary>
        /// This token contains player-display-none: 1% but not with a leading percent sign, so the
        /// delimiter keeps PlayerDisplayNone from matching inside it.
        /// </summary>
        public const string NonPlayerDisplayNone = "%non-player-display-none: 1%";

        public const string RenewLicenseUrl = "%RENEWLICENSEURL%";

        /// <summary>
        /// Session tokens cover a single session; several pair with an overall token, for example
        /// SessionAccuracy with Accuracy and SessionKillDeathRatio with PlayerKillDeathRatio.
        /// </summary>
        public const string SessionAccuracy = "%SESSIONACCURACY%";
        public const string SessionAchievementCount = "%SESSIONACHIEVEMENTCOUNT%";
        public const string SessionDate = "%SESSIONDATE%";
        public const string SessionDeaths = "%SESSIONDEATHS%";
        public const string SessionKillDeathRatio = "%SESSIONKILLDEATHRATIO%";
        public const string SessionKillDeathRatioChanged = "%SESSIONKILLDEATHRATIOCHANGED%";
        public const string SessionKills = "%SESSIONKILLS%";
        public const string SessionKillStreak = "%SESSIONKILLSTREAK%";
        public const string SessionName = "%SESSIONNAME%";
        public const string SessionRank = "%SESSIONRANK%";
        /// <summary>
        /// SessionRank and SessionRankInteger are separate tokens, and nothing here defines the
        /// format either one receives.
        /// </summary>
        public const string SessionRankInteger = "%SESSIONRANKINTEGER%";
        public const string SessionScore = "%SESSIONSCORE%";
        public const string SessionScorePerMinute = "%SESSIONSCOREPERMINUTE%";
        public const string SessionScorePerMinuteChanged = "%SESSIONSCOREPERMINUTECHANGED%";
        public const string SessionTime = "%SESSIONTIME%";
        public const string SessionPlayerCount = "%SESSIONPLAYERCOUNT%";
        public const string SessionMVPCount = "%SESSIONMVPCOUNT%";
        public const string SessionXPGained = "%SESSIONXPGAINED%";
        /// <summary>
        /// Nemesis entries fill slots 1 to 3, each with a name and a deaths token; the Dominated
        /// slots that follow mirror them with kills in place of deaths.
        /// </summary>
        public const string SessionNemesis1Name = "%SESSIONNEMESIS1NAME%";
        public const string SessionNemesis1Deaths = "%SESSIONNEMESIS1DEATHS%";
        public const string SessionNemesis2Name = "%SESSIONNEMESIS2NAME%";
        public const string SessionNemesis2Deaths = "%SESSIONNEMESIS2DEATHS%";
        public const string SessionNemesis3Name = "%SESSIONNEMESIS3NAME%";
        public const string SessionNemesis3Deaths = "%SESSIONNEMESIS3DEATHS%";
        public const string SessionDominated1Name = "%SESSIONDOMINATED1NAME%";
        public const string SessionDominated1Kills = "%SESSIONDOMINATED1KILLS%";
        public const string SessionDominated2Name = "%SESSIONDOMINATED2NAME%";
        public const string SessionDominated2Kills = "%SESSIONDOMINATED2KILLS%";
        public const string SessionDominated3Name = "%SESSIONDOMINATED3NAME%";
        public const string SessionDominated3Kills = "%SESSIONDOMINATED3KILLS%";
        public const string SmallLevelIconUrl = "%SMALLLEVELICONURL%";

        /// <summary>
        /// Each of SMG, shotgun and saw has kills, accuracy and headshots tokens, nine in all.
        /// </summary>
        public const string SmgKills = "%SMGKILLS%";
        public const string SmgAccuracy = "%SMGACCURACY%";
        public const string SmgHeadshots = "%SMGHEADSHOTS%";
        public const string ShotgunKills = "%SHOTGUNKILLS%";
        public const string ShotgunAccuracy = "%SHOTGUNACCURACY%";
        public const string ShotgunHeadshots = "%SHOTGUNHEADSHOTS%";
        public const string SawKills = "%SAWKILLS%";
        public const string SawAccuracy = "%SAWACCURACY%";
        public const string SawHeadshots = "%SAWHEADSHOTS%";
        #endregion

        #region Session Information Fields
        /// <summary>
        /// Regions group the tokens only for readers and have no effect on the compiled class.
        /// </summary>
        public const string StartAndEndDate = "%STARTANDENDDATE%";
        public const string SurveyCoupon = "%SURVEYCOUPON%";
        public const string SurveyLink = "%SURVEYLINK%";
        /// <summary>
        /// The constant is named TaticalLogoUrl while its token text reads %TACTICALLOGOURL%; code
        /// must reference it by the name as it stands.
        /// </summary>
        public const string TaticalLogoUrl = "%TACTICALLOGOURL%";
        public const string TotalExperience = "%TOTALEXPERIENCE%";
        public const string Tracker = "%TRACKER%";
        /// <summary>
        /// A new token can go in either region, as long as its text differs from every existing
        /// token.
        /// </summary>
        public const string UnsubscribeUrl = "%UNSUBSCRIBEURL%";
        #endregion
    }
}
