/*
 * Contract for storing, completing, querying, purging and flagging matches for upload, implemented
 * by MatchService.
 */
using TalroDor.Data.Transports;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;

namespace TalroDor.Data.Services
{
    public interface IMatchService
    {
        /// <summary>
        /// MatchService returns null here when a non-virtual match cannot be completed.
        /// </summary>
        Match CompleteMatch(Match match);
        Guid CreateMatch(Match match, bool createDuplicate = false);
        void DeleteMatch(Guid matchId);
        void DeleteOldMatches();
        Match GetMatch(Guid matchId);
        GameMode GetGameMode(GameModeType type, SessionMode sessionMode);
        /// <summary>
        /// MatchService uses the session query only when both facilitySessionId and sessionDate are
        /// set, and returns an empty list on any error.
        /// </summary>
        IEnumerable<Match> GetMatchHistory(Guid? facilitySessionId, DateTime? sessionDate, MatchType matchType, Int32 limit, bool hasCompleted, Guid licensedFacilityId);
        IEnumerable<MatchTeam> GetMatchTeamsFromMatch(Match match);
        /// <summary>
        /// In MatchService the window runs from 03:00 to 03:00, and null is returned when every
        /// retry fails.
        /// </summary>
        Task<Match[]> GetMatches(DateTime dateTime);
        IEnumerable<Match> GetMatches(MatchType matchType, int limit, bool hasCompleted, Guid licensedFacilityId);
        IEnumerable<Match> GetMissionCardMatches(Guid facilitySessionId, Guid missionCardId);
        Match GetLastMissionCardMatch(Guid facilitySessionId);
        IEnumerable<Match> GetLastMissionCardMatches(Guid facilitySessionId);
        Match[] GetMissionCardSessionMatches(Guid sessionId, DateTime sessionDateTime);
        IEnumerable<Match> GetNonUploadedRankedMatches();
        IEnumerable<MatchDailyReport> GetNonUploadedReports(Guid facilityId, MatchType matchType);
        void MarkMatchAsUploaded(Guid matchId);
        void MarkMatchesAsUploaded(IEnumerable<Guid> matchIds);
        void UpdateMatch(Match match, bool updateChildren = false);
    }
}
