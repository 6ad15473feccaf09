/*
 * A match event that heals a host device; Apply calls the context's Heal with the device id and
 * AmountHealed.
 */
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    public class MatchEventForcedHealed : MatchEvent, IMatchEventForcedHealed
    {
        #region Constructor

        public MatchEventForcedHealed() { }

        /// <summary>
        /// The cast routes to the MatchEvent base constructor; the interface overload below copies
        /// the same fields from any IMatchEventForcedHealed.
        /// </summary>
        public MatchEventForcedHealed(MatchEventForcedHealed vestForcedHealedMatchEvent)
            : base((MatchEvent)vestForcedHealedMatchEvent)
        {
            AmountHealed = vestForcedHealedMatchEvent.AmountHealed;
        }

        public MatchEventForcedHealed(IMatchEventForcedHealed matchEvent)  
            : base(matchEvent)
        {
            AmountHealed = matchEvent.AmountHealed;
        }

        #endregion Constructor

        #region Public Properties

        public short AmountHealed { get; set; }

        #endregion Public Properties

        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Heal(MatchHostDeviceId, AmountHealed);
        }
    }
}
