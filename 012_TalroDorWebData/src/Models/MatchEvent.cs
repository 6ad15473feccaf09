/*
 * Match event entities: a shared abstract base holds the Guid key, the owning match player and the
 * seconds since the start, and three subclasses add details for a hit, an equipment hit and a
 * respawn. Each subclass implements ToTransportModel by copying its own fields and the base fields
 * into its matching transport model, and can attach the match player's transport model. Newtonsoft
 * serialization of the base type is routed through JsonMatchEventConverter.
 */
using TalroDor.Web.Data.JsonConverters;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    [JsonConverter(typeof(JsonMatchEventConverter))]
    public abstract class MatchEvent: IModelTransporter<MatchEventTransportModel>
    {
        /// <summary>
        /// Every override defaults includeMatchPlayer to true. When it is set, the override calls
        /// MatchPlayer.ToTransportModel(false), so MatchPlayer must be loaded or the call throws
        /// NullReferenceException.
        /// </summary>
        public abstract MatchEventTransportModel ToTransportModel(bool includeMatchPlayer = true);

        protected MatchEvent()
        {
            // Keys are generated on construction, so each subclass instance gets one without
            // setting it.
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("MatchPlayer")]
        public Guid MatchPlayerId { get; set; }
        public virtual MatchPlayer MatchPlayer { get; set; }

        /// <summary>
        /// Whole seconds since the start, for example 90 for an event one and a half minutes in.
        /// </summary>
        public int SecondsFromStart { get; set; }
    }

    
    #region MatchEventHit
    public class MatchEventHit : MatchEvent
    {
        [ForeignKey("ShooterMatchPlayer")]
        public int? ShooterMatchPlayerId { get; set; }
        public virtual Player ShooterMatchPlayer { get; set; }

        public int AmountHit { get; set; }

        public bool WasKilled { get; set; }

        public DeviceHitLocation HitLocation { get; set; }

        public DeviceType ShooterDeviceType { get; set; }

        public override MatchEventTransportModel ToTransportModel(bool includeMatchPlayer = true)
        {
            MatchEventHitTransportModel result = new MatchEventHitTransportModel
            {
                Id = this.Id,
                MatchPlayerId = this.MatchPlayerId,
                SecondsFromStart = this.SecondsFromStart,
                AmountHit = this.AmountHit,
                WasKilled = this.WasKilled,
                HitLocation = this.HitLocation,
                ShooterDeviceType = this.ShooterDeviceType,
                ShooterMatchPlayerId = this.ShooterMatchPlayerId
            };

            // With false, the result carries only MatchPlayerId, and MatchPlayer is left
            // unassigned.
            if (includeMatchPlayer)
            {
                result.MatchPlayer = this.MatchPlayer.ToTransportModel(false);
            }

            return result;
        }
    }


    #endregion

    #region MatchEventHitEquipment
    public class MatchEventHitEquipment : MatchEvent
    {
        public DeviceType ShooterDeviceType { get; set; }

        public DeviceType EquipmentDeviceType { get; set; }

        public int AmountHit { get; set; }

        public DeviceHitLocation HitLocation { get; set; }

        public bool WasKilled { get; set; }

        public override MatchEventTransportModel ToTransportModel(bool includeMatchPlayer = true)
        {
            // Mirrors the hit event's conversion but carries the equipment device type instead of
            // a shooter player id.
            var result = new MatchEventHitEquipmentTransportModel
            {
                Id = this.Id,
                MatchPlayerId = this.MatchPlayerId,
                SecondsFromStart = this.SecondsFromStart,
                AmountHit = this.AmountHit,
                WasKilled = this.WasKilled,
                HitLocation = this.HitLocation,
                ShooterDeviceType = this.ShooterDeviceType,
                EquipmentDeviceType = this.EquipmentDeviceType
            };

            if (includeMatchPlayer)
            {
                result.MatchPlayer = this.MatchPlayer.ToTransportModel(false);
            }

            return result;
        }
    }
    #endregion

    #region MatchEventRespawn
    public class MatchEventRespawn : MatchEvent
    {
        public MatchEventRespawnCauseType CauseType { get; set; }

        public override MatchEventTransportModel ToTransportModel(bool includeMatchPlayer = true)
        {
            // Only the respawn cause is added to the base fields.
            var result = new MatchEventRespawnTransportModel
            {
                Id = this.Id,
                MatchPlayerId = this.MatchPlayerId,
                SecondsFromStart = this.SecondsFromStart,
                CauseType = this.CauseType
            };

            if (includeMatchPlayer)
            {
                result.MatchPlayer = this.MatchPlayer.ToTransportModel(false);
            }

            return result;
        }

    }
    #endregion

}
