/*
 * Holds one mission within a mission card group, identified only by the game mode it uses. Each
 * instance gets a new Guid Id as its key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class MissionCardGroupMission
    {
        public MissionCardGroupMission()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("MissionCardGroup")]
        public Guid MissionCardGroupId { get; set; }
        public virtual MissionCardGroup MissionCardGroup { get; set; }
        public GameModeType GameModeType { get; set; }
    }
}
