using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Local copy of a facility mission card (table dbo.MissionCards): its ordered groups of missions
    /// and the fields it may be played on.
    /// </summary>
    public class MissionCard : IMissionCard
    {
        public MissionCard()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public int MinimumPlayers { get; set; }
        public int MaximumPlayers { get; set; }
        public string Name { get; set; }
        public int Countdown { get; set; }

        public virtual ICollection<MissionCardGroup> MissionCardGroups { get; set; }
        public virtual ICollection<MissionCardFacilityField> MissionCardFacilityFields { get; set; }

        ICollection<IMissionCardGroup> IMissionCard.MissionCardGroups => MissionCardGroups.Select(x => (IMissionCardGroup)x).ToList();
        ICollection<IMissionCardFacilityField> IMissionCard.MissionCardFacilityFields => MissionCardFacilityFields.Select(x => (IMissionCardFacilityField)x).ToList();
    }
}
