/*
 * Stores a kill of a player by a shot, with the shooter, the health before death, the hit location
 * and the shooter's device type, and replays it by handing itself to a match event context.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player is killed by a shot.
    /// </summary>
    public class MatchEventKilled : MatchEvent, IMatchEventKilled
    {
        #region Constructor

        public MatchEventKilled() { }

        /// <summary>
        /// Builds a storable row from any IMatchEventKilled, copying the kill's own four fields
        /// after the base constructor has handled the event.
        /// </summary>
        public MatchEventKilled(IMatchEventKilled matchEvent)
            : base(matchEvent)
        {
            ShooterMatchHostDeviceId = matchEvent.ShooterMatchHostDeviceId;
            HealthBeforeDeath = matchEvent.HealthBeforeDeath;
            HitLocation = matchEvent.HitLocation;
            ShooterDeviceType = matchEvent.ShooterDeviceType;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The shooter id is nullable, so a kill can be stored without a shooter device, and then
        /// its navigation property stays empty.
        /// </summary>
        [ForeignKey(nameof(ShooterMatchHostDevice))]
        public Guid? ShooterMatchHostDeviceId { get; set; }
        public virtual MatchHostDevice ShooterMatchHostDevice { get; set; }
        public short HealthBeforeDeath { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
        public DeviceType ShooterDeviceType { get; set; }

        #endregion Public Properties

        /// <summary>
        /// The whole event goes to Kill, unlike heal and respawn, so the context can read the
        /// shooter and the health before death itself.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Kill(this);
        }
    }
}
