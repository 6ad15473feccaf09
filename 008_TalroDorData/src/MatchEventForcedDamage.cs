/*
 * A match event that forces damage on a host device. Apply passes the device id, the damage amount
 * and whether the damage killed to the context's ForceDamage.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Data
{
    public class MatchEventForcedDamage : MatchEvent, IMatchEventForcedDamage
    {
        #region Constructor

        public MatchEventForcedDamage() { }

        /// <summary>
        /// The cast explicitly picks the base MatchEvent constructor instead of the IMatchEvent
        /// one; both copy the same base fields.
        /// </summary>
        public MatchEventForcedDamage(MatchEventForcedDamage vestForcedDamageMatchEvent)
            : base((MatchEvent)vestForcedDamageMatchEvent)
        {
            AmountDamaged = vestForcedDamageMatchEvent.AmountDamaged;
            WasKilled = vestForcedDamageMatchEvent.WasKilled;
        }

        /// <summary>
        /// Accepts any implementation of the interface, not only this class.
        /// </summary>
        public MatchEventForcedDamage(IMatchEventForcedDamage matchEvent) 
            : base(matchEvent)
        {
            AmountDamaged = matchEvent.AmountDamaged;
            WasKilled = matchEvent.WasKilled;
        }
        #endregion Constructor

        #region Public Properties

        public short AmountDamaged { get; set; }
        public bool WasKilled { get; set; }

        #endregion Public Properties

        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.ForceDamage(MatchHostDeviceId, AmountDamaged, WasKilled);
        }
    }
}
