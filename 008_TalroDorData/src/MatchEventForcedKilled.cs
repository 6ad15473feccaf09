/*
 * A match event that forces a kill on a host device and keeps the health the device had before
 * death.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using TalroDor.Web.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
    public class MatchEventForcedKilled : MatchEvent, IMatchEventForcedKilled
    {
        #region Constructor

        public MatchEventForcedKilled() { }

        /// <summary>
        /// The cast selects the MatchEvent base constructor over the IMatchEvent one.
        /// </summary>
        public MatchEventForcedKilled(MatchEventForcedKilled vestForcedKilledMatchEvent)
            : base((MatchEvent)vestForcedKilledMatchEvent)
        {
            HealthBeforeDeath = vestForcedKilledMatchEvent.HealthBeforeDeath;
        }

        public MatchEventForcedKilled(IMatchEventForcedKilled matchEvent)
            : base(matchEvent)
        {
            HealthBeforeDeath = matchEvent.HealthBeforeDeath;
        }

        #endregion Constructor

        #region Public Properties

        public short HealthBeforeDeath { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Only the device id reaches ForceKill; HealthBeforeDeath is not passed and doesn't affect
        /// the replay.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.ForceKill(MatchHostDeviceId);
        }
    }
}
