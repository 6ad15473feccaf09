/*
 * Entity for a show card, keyed by a Guid set at construction. Its IShowCard view copies
 * ShowCardShows into a new list on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// A named set of shows for a facility (table dbo.ShowCards).
    /// </summary>
    public class ShowCard : IShowCard
    {
        public ShowCard()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<ShowCardShow> ShowCardShows { get; set; }

        /// <summary>
        /// The constructor leaves ShowCardShows unset, so this throws until that collection is
        /// assigned.
        /// </summary>
        ICollection<IShowCardShow> IShowCard.ShowCardShows => ShowCardShows.Select(x => (IShowCardShow)x).ToList();
    }
}
