/*
 * Describes one team in a session: its ids, color, date and optional player list, with the name
 * resolved through DynamicResourceManager at construction.
 */
using System;
using System.Collections.Generic;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilitySessionTeamTransportModel : IFacilitySessionTeamTransportModel
    {
        public FacilitySessionTeamTransportModel(
            Guid facilitySessionTeamId,
            Guid facilitySessionId,
            string name,
            TeamColor colorTypeId,
            DateTime sessionDate,
            IList<IFacilitySessionPlayer> players = null)
        {
            FacilitySessionTeamId = facilitySessionTeamId;
            FacilitySessionId = facilitySessionId;
            // The stored Name is the lookup result for the given name, not the argument itself, so
            // assigning Name later bypasses the lookup.
            Name = DynamicResourceManager.GetString(name);
            ColorTypeId = colorTypeId;
            SessionDate = sessionDate;
            // Players is null when the argument is omitted; otherwise the given list reference is
            // stored.
            Players = players;
        }

        public Guid FacilitySessionTeamId { get; set; }

        public Guid FacilitySessionId { get; set; }

        public string Name { get; set; }

        public TeamColor ColorTypeId { get; set; }

        public DateTime SessionDate { get; set; }

        public IList<IFacilitySessionPlayer> Players { get; set; }
    }
}
