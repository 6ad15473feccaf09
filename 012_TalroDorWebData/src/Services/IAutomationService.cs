/*
 * Declares loading of mission and show cards per facility, plus saving and deleting each kind,
 * with save and delete reporting success as a bool.
 */
namespace TalroDor.Web.Data.Services
{
    using TalroDor.Web.Data.Models;

    using System;
    using System.Collections.Generic;



    public interface IAutomationService
    {
        IEnumerable<MissionCard> GetMissionCards(Guid facilityId);
        IEnumerable<ShowCard> GetShowCards(Guid facilityId);

        bool SaveMissionCard(MissionCard missionCard);
        bool SaveShowCard(ShowCard card);

        bool DeleteMissionCard(Guid cardId);
        bool DeleteShowCard(Guid cardId);
    }

}
