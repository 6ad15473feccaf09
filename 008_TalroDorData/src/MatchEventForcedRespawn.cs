/*
 * Stores an operator's forced respawn of a player and replays it onto a match event context, with
 * the same effect as an ordinary respawn.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: the operator forces a player to respawn.
    /// </summary>
    public class MatchEventForcedRespawn : MatchEvent, IMatchEventForcedRespawn
    {
        #region Constructor

        public MatchEventForcedRespawn() { }

        public MatchEventForcedRespawn(IMatchEventForcedRespawn matchEvent)
            : base(matchEvent)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Applying the event respawns the event's own device, exactly as MatchEventRespawn does.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Respawn(MatchHostDeviceId);
        }
    }
}
