/*
 * Parameters for building a user's timeline: the user id, session mode, and a result limit in
 * which 0 means no limit. The request also carries the facility service that the timeline builder
 * is to use.
 */
using TalroDor.Web.Data.Services;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class TimelineRequest
    {
        private readonly int _limit;

        public TimelineRequest(int userId, SessionMode sessionMode, int limit, IFacilityService facilityService)
        {
            UserId = userId;
            SessionMode = sessionMode;
            _limit = limit;

            FacilityService = facilityService;
        }

        /// <summary>
        /// A limit of 0 becomes int.MaxValue, so callers get everything; any other value, including
        /// a negative one, passes through unchanged.
        /// </summary>
        public int AmountToTake => _limit == 0 ? int.MaxValue : _limit;

        public IFacilityService FacilityService { get; private set; }

        public SessionMode SessionMode { get; private set; }

        public int UserId { get; private set; }
    }
}
