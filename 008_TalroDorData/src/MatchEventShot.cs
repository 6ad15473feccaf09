/*
 * Stores a hit on a player, with the shooter, the damage, the hit location and the shooter's
 * device type, and replays it by handing itself to a match event context.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player is hit by a shot.
    /// </summary>
    public class MatchEventShot : MatchEvent, IMatchEventShot
    {
        #region Constructor

        public MatchEventShot() { }

        /// <summary>
        /// Builds a storable row from any IMatchEventShot, copying the hit's own four fields after
        /// the base constructor has handled the event.
        /// </summary>
        public MatchEventShot(IMatchEventShot matchEvent)
            : base(matchEvent)
        {
            ShooterMatchHostDeviceId = matchEvent.ShooterMatchHostDeviceId;
            AmountDamaged = matchEvent.AmountDamaged;
            HitLocation = matchEvent.HitLocation;
            ShooterDeviceType = matchEvent.ShooterDeviceType;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Nullable like the kill's shooter, so a hit can be stored with no shooter device.
        /// </summary>
        [ForeignKey(nameof(ShooterMatchHostDevice))]
        public Guid? ShooterMatchHostDeviceId { get; set; }
        public virtual MatchHostDevice ShooterMatchHostDevice { get; set; }
        public short AmountDamaged { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
        public DeviceType ShooterDeviceType { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Passing the whole event lets the context use the shooter and the damage amount together.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Shot(this);
        }
    }
}
