/*
 * Base for events recorded during a match against one host device, holding the event index and the
 * seconds from start. Each subclass implements Apply, replaying itself against an
 * IMatchEventContext. Executed, EventOccuredBeforeReload and HostDeviceAddress are not mapped to
 * the database and live only on the object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
    public abstract class MatchEvent : IMatchEvent
    {
        #region Constructor

        protected MatchEvent()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Both copy constructors take only Id, the device id, the index and the timing; MatchId,
        /// the navigations and the unmapped flags start at their defaults.
        /// </summary>
        protected MatchEvent(MatchEvent matchEvent)
        {
            Id = matchEvent.Id;
            MatchHostDeviceId = matchEvent.MatchHostDeviceId;
            EventIndex = matchEvent.EventIndex;
            SecondsFromStart = matchEvent.SecondsFromStart;
        }

        protected MatchEvent(IMatchEvent matchEvent)
        {
            Id = matchEvent.Id;
            MatchHostDeviceId = matchEvent.MatchHostDeviceId;
            EventIndex = matchEvent.EventIndex;
            SecondsFromStart = matchEvent.SecondsFromStart;
        }

        #endregion Constructor

        #region Public Properties

        [Key]
        public Guid Id { get; set; }
        [ForeignKey(nameof(MatchHostDevice))]
        public Guid MatchHostDeviceId { get; set; }
        public virtual MatchHostDevice MatchHostDevice { get; set; }
        [ForeignKey(nameof(Match))]
        public Guid MatchId { get; set; }
        public virtual Match Match { get; set; }
        public short EventIndex { get; set; }
        public short SecondsFromStart { get; set; }
        [NotMapped]
        public bool Executed { get; set; }
        [NotMapped]
        public bool EventOccuredBeforeReload { get; set; }
        [NotMapped]
        public string HostDeviceAddress { get; set; }
        
        /// <summary>
        /// Subclasses pass MatchHostDeviceId plus their own values to the context.
        /// </summary>
        public abstract void Apply(IMatchEventContext matchEventContext);

        #endregion Public Properties
    }
}
