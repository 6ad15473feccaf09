/*
 * Stores a player's respawn and replays it onto a match event context; a forced respawn replays
 * the same way.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player respawns.
    /// </summary>
    public class MatchEventRespawn : MatchEvent, IMatchEventRespawn
    {
        #region Constructor

        public MatchEventRespawn() { }

        public MatchEventRespawn(IMatchEventRespawn matchEvent)
            : base(matchEvent)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Respawning needs nothing but the event's own device id, so the event stores no extra
        /// fields.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Respawn(MatchHostDeviceId);
        }
    }
}
