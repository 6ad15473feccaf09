/*
 * Stores and reads target matches through IceContext with a new context per call: SaveMatch
 * inserts one, GetMatches returns recent ones oldest first, and DeleteAllMatches empties the
 * table.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalroDor.Data.SQL
{
    public class TargetService : ITargetService
    {
        public void SaveMatch(TargetMatch match)
        {
            using (var iceContext = new IceContext())
            {
                iceContext.TargetMatches.Add(match);
                iceContext.SaveChanges();
            }
        }

        public IEnumerable<ITargetMatch> GetMatches<TEntity>(int limit) where TEntity : TargetMatch
        {
            IEnumerable<ITargetMatch> matches;

            using (var iceContext = new IceContext())
            {
                // A zero or negative limit returns the whole TargetMatches set.
                if (limit <= 0)
                {
                    matches = iceContext.TargetMatches.ToArray();
                }
                else
                {
                    // With limit 3 and matches created at t1..t5, the newest three (t5, t4, t3)
                    // are taken, then reversed to t3, t4, t5.
                    var latestMatches = iceContext.TargetMatches.Where(x => x is TEntity).OrderByDescending(x => x.Created).Take(limit).ToList();
                    latestMatches.Reverse();
                    matches = latestMatches;
                }
            }

            return matches;
        }

        public async Task DeleteAllMatches()
        {
            using (var entities = new IceContext())
            {
                // Every match is loaded and marked removed, and the single SaveChangesAsync below
                // deletes them together.
                foreach (var match in entities.TargetMatches.ToArray())
                {
                    entities.TargetMatches.Remove(match);
                }

                await entities.SaveChangesAsync();
            }
        }
    }
}
