/*
 * Groups the achievements from one facility session with that session's id and time, as a settable
 * record.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class TimelineSessionAchievementTransferModel
    {
        public Guid FacilitySessionId { get; set; }

        public IEnumerable<IAchievement> Achievements { get; set; }

        public DateTime SessionDateTime { get; set; }
    }
}
