/*
 * Declares the contract for match data. It covers uploading ranked and unranked matches and
 * reading matches by player, session, facility or time window. It also covers undoing a match,
 * recalculating player skill and rankings, and reading or updating post-session player surveys.
 * Read methods return models from TalroDor.Web.Data.Models or transport types from TransferModels.
 * Write and recalculation methods return a bool, an int or a DatabaseOperationResult rather than
 * the changed entities.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Services
{

    public interface IMatchService
    {
        bool UploadMatch(Match match);
        bool UploadUnrankedMatch(UnrankedMatch match);
        MatchPlayer GetMatchPlayer(int userId);
        /// <summary>
        /// Pages by a limit and a SessionMode, while the int-keyed GetMatches overload below pages
        /// with take and skip and filters by MatchType.
        /// </summary>
        IEnumerable<Match> GetPlayerMatches(int userId, int limit, SessionMode sessionMode);
        Match GetMatch(Guid id);
        Match GetMatchWithEvents(Guid id);
        IEnumerable<Match> GetMatchesInSession(Guid facilitySessionId, DateTime startDateTime);
        /// <summary>
        /// This GetMatches overload is keyed by a Guid and a UTC start and end and returns Match
        /// entities. The other overload is keyed by player id and returns
        /// PlayerMatchesTransportModel instead.
        /// </summary>
        IEnumerable<Match> GetMatches(Guid guid, DateTime utcStart, DateTime utcEnd);
        IEnumerable<PlayerMatchesTransportModel> GetMatches(int playerId, int take, int skip, MatchType matchType);

        decimal GetExperienceModifier();

        bool UserHasAccessToSession(int userId, Guid facilitySessionId);

        IEnumerable<PlayerSkillResponse> GetUpdatedPlayerSkills(Guid facilitySessionId, DateTime sessionDate);

        bool UndoMatch(Guid matchId);

        /// <summary>
        /// pageSize defaults to int.MaxValue, so omitting it passes the largest int as the page
        /// size.
        /// </summary>
        IEnumerable<Match> GetHighVolumeMatchesMatches(Guid facilityId, DateTime startDateTime, DateTime endDateTime, int pageSize = int.MaxValue);

        int RunPartialRecalculation(SessionMode sessionMode);

        int RunCompleteRecalculation();

        int QueueNotAggregatedMatches(DateTime fromDateTime);

        /// <summary>
        /// Both recalculation methods take a saveChanges flag and a SessionMode, and the caller
        /// sets the flag on each call.
        /// </summary>
        void RecalculateGlobalPlayerSkill(bool saveChanges, SessionMode sessionMode);

        void RecalculateSummarySkillLevel(bool saveChanges, SessionMode sessionMode);

        SessionSurveyTransport LoadSessionSurveyTransport(Guid facilitySessionSummaryPlayerId);
        /// <summary>
        /// Takes the same SessionSurveyTransport type that LoadSessionSurveyTransport returns, so a
        /// loaded survey can be passed back after editing.
        /// </summary>
        DatabaseOperationResult UpdateFacilitySessionSummaryPlayerSurvey(SessionSurveyTransport sessionSurveyTransport);
        IEnumerable<FacilitySessionSummaryPlayerSurvey> GetFacilitySessionSummaryPlayerSurveysForFacility(Facility facility, 
        DateTime startDateTime, DateTime endDateTime);
        FacilitySessionSummaryPlayer GetFacilitySessionSummaryPlayer (Guid id);
        SurveyTransportResponse GetSurveys(
        SurveyTransportRequest surveyTransportRequest);
        IEnumerable<FacilitySessionSummaryPlayerSurvey> GetAllSurveys(Guid facilityId);
        IEnumerable<GlobalPlayerRanking> GetAllGlobalPlayerRankingWithUpdatedSkillLevels(SessionMode sessionMode);
    }
}
