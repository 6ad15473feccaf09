/*
 * Records shots fired with one device type by one match player, held as a short with a maximum of
 * 32767.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchPlayerDeviceTransportModel
    {
        public Guid Id { get; set; }
        public Guid MatchPlayerId { get; set; }
        public DeviceType DeviceType { get; set; }
        public short ShotsFired { get; set; }
    }
}
