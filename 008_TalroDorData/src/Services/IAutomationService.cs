/*
 * Declares the store for mission cards, show cards, facility fields and mobile devices, with async
 * sync calls for both kinds of card.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroDor.Data.Services
{
    public interface IAutomationService
    {
        Task SynchronizeMissionCards();
        Task SynchronizeShowCards();
        IEnumerable<FacilityField> GetFacilityFields(Guid facilityId);
        IEnumerable<MissionCard> GetMissionCards(Guid facilityId);
        MissionCard GetMissionCard(Guid missionCardId);
        IEnumerable<ShowCard> GetShowCards(Guid facilityId);
        /// <summary>
        /// isDeleted is a nullable bool that defaults to false when omitted; SaveShowCard has the
        /// same parameter.
        /// </summary>
        void SaveMissionCard(MissionCard missionCard, bool? isDeleted = false);
        void SaveShowCard(ShowCard showCard, bool? isDeleted = false);

        MobileDevice FindDevice(string phoneId);

        void AddDevice(MobileDevice device);
    }
}
