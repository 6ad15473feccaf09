/*
 * Holds a show card as a concrete copy of any IShowCard, with each show link rebuilt as a
 * ShowCardShow, which in turn copies its Show. Equality and hashing use only Id. PhoneOptionList's
 * Contains and IsSelected checks on PhoneState's ShowCardOption rely on this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class ShowCard : IShowCard
    {
        public ShowCard()
        {
        }

        public ShowCard(IShowCard showCard)
        {
            this.Id = showCard.Id;
            this.FacilityId = showCard.FacilityId;
            this.Name = showCard.Name;
            this.ShowCardShows = showCard.ShowCardShows.Select(x => new ShowCardShow(x)).ToList();
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public string Name { get; set; }

        public ICollection<ShowCardShow> ShowCardShows { get; set; }

        protected bool Equals(ShowCard other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a derived type never equals a ShowCard with the same Id.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ShowCard)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        ICollection<IShowCardShow> IShowCard.ShowCardShows => ShowCardShows.Select(x => (IShowCardShow)x).ToList();
    }
}
