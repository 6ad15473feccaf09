using System.Collections.Generic;
using System.Threading.Tasks;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Transports;
using PelbeNo.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for operations and data access of tactical matches.
    /// </summary>
    public interface ITargetService
    {
        /// <summary>
        /// Deletes all matches from the local database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        Task DeleteAllMatches();

        /// <summary>
        /// Gets the specified number of matches from the local database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<ITargetMatch> GetMatches<TEntity>(int limit) where TEntity : TargetMatch;

        /// <summary>
        /// Saves the specified match to the database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void SaveMatch(TargetMatch match);
    }
}
