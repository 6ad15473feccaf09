/*
 * Holds a mission card as a concrete, settable copy of any IMissionCard, turning its groups and
 * facility fields into MissionCardGroup and MissionCardFacilityField objects. Equality and hashing
 * use only Id. This lets PhoneOptionList's Contains checks and PhoneState's mission card selection
 * treat two instances with the same Id as one card.
 */
using System;
using System.Collections.Generic;
using TalroDor.Common.Interfaces;
using System.Linq;

namespace TalroDor.Mobile.Common.Data
{
    public class MissionCard : IMissionCard
    {
        public MissionCard(IMissionCard missionCard)
        {
            Id = missionCard.Id;
            FacilityId = missionCard.FacilityId;
            MinimumPlayers = missionCard.MinimumPlayers;
            MaximumPlayers = missionCard.MaximumPlayers;
            Name = missionCard.Name;
            Countdown = missionCard.Countdown;
            // Select throws on a null source collection, so the source card must have both
            // collections set.
            MissionCardGroups = missionCard.MissionCardGroups.Select(x => new MissionCardGroup(x)).ToList();
            MissionCardFacilityFields =
                missionCard.MissionCardFacilityFields.Select(x => new MissionCardFacilityField(x)).ToList();
        }

        public MissionCard()
        {
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public int MinimumPlayers { get; set; }
        public int MaximumPlayers { get; set; }
        public string Name { get; set; }
        public int Countdown { get; set; }

        public ICollection<MissionCardGroup> MissionCardGroups { get; set; }
        public ICollection<MissionCardFacilityField> MissionCardFacilityFields { get; set; }

        protected bool Equals(MissionCard other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived class never equals a plain
            // MissionCard, even with the same Id.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MissionCard)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Each read builds a new list, so adding to it leaves the card unchanged. It throws while
        /// MissionCardGroups is null, which is the case after the parameterless constructor.
        /// </summary>
        ICollection<IMissionCardGroup> IMissionCard.MissionCardGroups => this.MissionCardGroups
            .Select(x => (IMissionCardGroup)x)
            .ToList();

        ICollection<IMissionCardFacilityField> IMissionCard.MissionCardFacilityFields => this.MissionCardFacilityFields
            .Select(x => (IMissionCardFacilityField)x)
            .ToList();
    }
}
