/*
 * Joins a show card to one show, exposing both ids and the show.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IShowCardShow
    {
        Guid ShowCardId { get; }
        Guid ShowId { get; }
        IShow Show { get; }
    }
}
