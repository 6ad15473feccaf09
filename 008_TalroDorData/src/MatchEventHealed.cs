/*
 * Stores a heal of a player by a medic, with who healed, how much, where and with which device
 * type, and replays it by healing the target device on a match event context.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// Stored event: a player is healed by a medic.
    /// </summary>
    public class MatchEventHealed : MatchEvent, IMatchEventHealed
    {
        #region Constructor

        public MatchEventHealed() { }

        /// <summary>
        /// Builds a storable row from any IMatchEventHealed, copying the heal's own four fields
        /// after the base constructor has handled the event.
        /// </summary>
        public MatchEventHealed(IMatchEventHealed matchEvent)
            : base(matchEvent)
        {
            ShooterMatchHostDeviceId = matchEvent.ShooterMatchHostDeviceId;
            AmountHealed = matchEvent.AmountHealed;
            HitLocation = matchEvent.HitLocation;
            ShooterDeviceType = matchEvent.ShooterDeviceType;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Unlike the kill and shot events, the healer's device id here is not nullable, so every
        /// stored heal names a shooter device.
        /// </summary>
        [ForeignKey(nameof(ShooterMatchHostDevice))]
        public Guid ShooterMatchHostDeviceId { get; set; }
        public virtual MatchHostDevice ShooterMatchHostDevice { get; set; }
        public short AmountHealed { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
        public DeviceType ShooterDeviceType { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Only the target device and amount reach the context; shooter, hit location and device
        /// type are kept for records, not replay.
        /// </summary>
        public override void Apply(IMatchEventContext matchEventContext)
        {
            matchEventContext.Heal(MatchHostDeviceId, AmountHealed);
        }
    }
}
