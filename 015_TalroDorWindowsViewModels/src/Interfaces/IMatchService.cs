/*
 * Reads, saves and deletes matches, marks them as uploaded, and raises MatchSaved with the
 * affected match.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchService
    {
        IMatch GetMatch(Guid matchId);

        /// <summary>
        /// Matches are looked up by facility session id and session date together.
        /// </summary>
        IEnumerable<IMatch> GetMatchs(Guid facilitySessionId, DateTime sessionDate);

        IEnumerable<IMatch> GetMatches(int limit);

        IEnumerable<IMatch> GetNonUploadedRankedMatches();

        void MarkMatchAsUploaded(Guid matchId);

        void SaveMatch(IMatch match);

        void DeleteMatch(IMatch match);

        event Action<IMatch> MatchSaved;
    }
}
