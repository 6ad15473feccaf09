/*
 * Stores the stop of one player's device and replays it by stopping that device on a match event
 * context.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player's device is stopped.
    /// </summary>
    public class MatchEventStopped : MatchEvent, IMatchEventStopped
    {
        #region Constructor

        public MatchEventStopped() { }

        public MatchEventStopped(IMatchEventStopped matchEvent)
            : base(matchEvent)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Only the device id reaches the context; the stop event stores no fields of its own.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Stop(MatchHostDeviceId);
        }
    }
}
