/*
 * Counts shots fired by one device type for a match player; ShotsFired is a short here, unlike the
 * int in IMatchPlayer.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchPlayerDevice
    {
        Guid Id { get; set; }

        Guid MatchPlayerId { get; set; }

        IMatchPlayer MatchPlayer { get; set; }

        DeviceType DeviceType { get; set; }

        short ShotsFired { get; set; }
    }
}
