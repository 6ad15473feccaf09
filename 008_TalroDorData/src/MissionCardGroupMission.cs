/*
 * Entity naming one game mode that a mission card group may play, linked to the group by
 * MissionCardGroupId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// A game mode that a mission card group may play (table dbo.MissionCardGroupMissions).
    /// </summary>
    public class MissionCardGroupMission : IMissionCardGroupMission
    {
        public MissionCardGroupMission()
        {
            // The key is set here, so each new instance has its own Guid before it is stored.
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(MissionCardGroup))]
        public Guid MissionCardGroupId { get; set; }
        public virtual MissionCardGroup MissionCardGroup { get; set; }

        public GameModeType GameModeType { get; set; }
    }
}
