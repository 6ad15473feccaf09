/*
 * Entity for one device type used by a match player, with its count of shots fired.
 * ToTransportModel copies the key, player id, device type and shot count into a
 * MatchPlayerDeviceTransportModel.
 */
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class MatchPlayerDevice: IModelTransporter<MatchPlayerDeviceTransportModel>
    {
        /// <summary>
        /// Unlike the other models, no constructor generates this key, so whoever creates the
        /// entity must assign it.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("MatchPlayer")]
        public Guid MatchPlayerId { get; set; }
        public virtual MatchPlayer MatchPlayer { get; set; }

        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// A short holds at most 32767 shots.
        /// </summary>
        public short ShotsFired { get; set; }

        public MatchPlayerDeviceTransportModel ToTransportModel(bool includeMatchPlayer = false)
        {
            return new MatchPlayerDeviceTransportModel()
            {
                DeviceType = this.DeviceType,
                Id = this.Id,
                MatchPlayerId = this.MatchPlayerId,
                ShotsFired = this.ShotsFired
            };
        }
    }
}
