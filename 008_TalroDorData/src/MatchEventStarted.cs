/*
 * Stores the start of one player's device and replays it by starting that device on a match event
 * context.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player's device is started.
    /// </summary>
    public class MatchEventStarted : MatchEvent, IMatchEventStarted
    {
        #region Constructor

        public MatchEventStarted() { }

        public MatchEventStarted(IMatchEventStarted matchEvent)
            : base(matchEvent)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Only the device id reaches the context; the start event stores no fields of its own.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Start(MatchHostDeviceId);
        }
    }
}
