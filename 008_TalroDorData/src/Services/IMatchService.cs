using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalroDor.Data.Transports;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for starting, saving and retrieving a match.
    /// </summary>
    public interface IMatchService
    {
        /// <summary>
        /// Handlers receive the Match that was saved, and only its declaring implementation can
        /// raise this event. The service keeps a reference to each subscribed handler, so a
        /// subscriber whose life is shorter than the service's must unsubscribe, or it stays
        /// reachable and keeps receiving matches. A handler that throws can stop later handlers
        /// from being called.
        /// </summary>
        event Action<Match> MatchSaved;

        /// <summary>
        /// Marks the specified match as complete.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        Match CompleteMatch(Match match);
        
        /// <summary>
        /// Creates a new match record in the database based on the provided match definition.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        Guid CreateMatch(Match match, bool createDuplicate = false);

        /// <summary>
        /// Deletes the specified match from the database.
        /// </summary>
        /// <param name="matchId">The identifier of the match to delete.</param>
        /// <exception cref="TalroDorException"></exception>
        void DeleteMatch(Guid matchId);

        /// <summary>
        /// Removes matches older than ten (10) days.
        /// </summary>
        void DeleteOldMatches();

        /// <summary>
        /// Gets list of matches that falls to the specified date.
        /// </summary>
        /// <param name="dateTime">The date of the match.</param>
        Task<Match[]> GetMatches(DateTime dateTime);
        /// <summary>
        /// The last limit matches of any type, newest first, with their teams, devices and events.
        /// </summary>
        IEnumerable<Match> GetMatches(int limit);

        /// <summary>
        /// Updates the specified match.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void UpdateMatch(Match match, bool updateChildren = false);

        /// <summary>
        /// Gets the last pending match in the list.
        /// </summary>
        /// <param name="facilitySessionId">The identifier of the session to get the last mission card match.</param>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<Match> GetMissionCardMatches(Guid facilitySessionId, Guid missionCardId);

        /// <summary>
        /// Gets the last match of the specified session.
        /// </summary>
        /// <param name="facilitySessionId">The identifier of the session to get the last match.</param>
        /// <exception cref="TalroDorException"></exception>
        Match GetLastMissionCardMatch(Guid facilitySessionId);

        /// <summary>
        /// Gets the last mission card matches of the session.
        /// </summary>
        IEnumerable<Match> GetLastMissionCardMatches(Guid facilitySessionId);

        /// <summary>
        /// Gets the session matches.
        /// </summary>
        /// <param name="sessionId">The identifier of the session.</param>
        /// <param name="sessionDateTime">The date and time of the session.</param>
        Match[] GetMissionCardSessionMatches(Guid sessionId, DateTime sessionDateTime);

        /// <summary>
        /// Gets the match history of the specified user using the filters provided.
        /// </summary>
        /// <param name="facilitySessionId">The user login.</param>
        /// <param name="sessionDate">The loose session date.</param>
        /// <param name="matchType">Match type filter.</param>
        /// <param name="limit">Limit of the result.</param>
        /// <param name="hasCompleted">Has ended filter.</param>
        IEnumerable<Match> GetMatchHistory(Guid? facilitySessionId, DateTime? sessionDate, MatchType matchType, int limit, bool hasCompleted, Guid licensedFacilityId);

        /// <summary>
        /// Synchronize ranked matches first datetime from local DB,to online DB.
        /// </summary>
        IEnumerable<Match> GetNonUploadedRankedMatches();

        /// <summary>
        /// Gets the non uploaded mission card matches
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<MatchDailyReport> GetNonUploadedReports(Guid facilityId, MatchType matchType);


        /// <summary>
        /// Mark specified match as uploaded.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void MarkMatchAsUploaded(Guid matchId);

        /// <summary>
        /// Marks the list of matches as uploaded or synchronized
        /// </summary>
        void MarkMatchesAsUploaded(IEnumerable<Guid> matchIds);

        /// <summary>
        /// Get GameMode
        /// </summary>
        GameMode GetGameMode(GameModeType type, SessionMode sessionMode);
    }
}
