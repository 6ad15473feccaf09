/*
 * A named show card for a facility, reaching its shows through IShowCardShow links.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Common.Interfaces
{
    public interface IShowCard
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        string Name { get; }
        ICollection<IShowCardShow> ShowCardShows { get; }
    }
}
