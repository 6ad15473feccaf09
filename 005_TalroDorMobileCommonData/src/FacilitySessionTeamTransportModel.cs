/*
 * Describes one team in a facility session together with its players, for sending to phones. The
 * constructor copies the team fields, then takes players from the source model if it has them;
 * otherwise it builds them from the session detail's reservations for this team. Equality and
 * hashing use FacilitySessionTeamId only. The interface view of Players builds a new list on each
 * read, so edits to that list do not reach Players.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;

namespace TalroDor.Mobile.Common.Data
{
    public class FacilitySessionTeamTransportModel : IFacilitySessionTeamTransportModel
    {
        public FacilitySessionTeamTransportModel() { }

        /// <summary>
        /// PhoneUsername and PhoneConnectionId are not copied and start as null. When the source
        /// reports no players and detail is null, Players stays null.
        /// </summary>
        public FacilitySessionTeamTransportModel(IFacilitySessionTeamTransportModel model, IFacilitySessionDetailTransportModel detail = null)
        {
            FacilitySessionTeamId = model.FacilitySessionTeamId;
            FacilitySessionId = model.FacilitySessionId;
            Name = model.Name;
            ColorTypeId = model.ColorTypeId;
            SessionDate = model.SessionDate;

            if (NullableHelper.IsNotNull(model.Players))
            {
                Players = model.Players.Select(x => new FacilitySessionPlayer(x)).ToList();
                // Returning here means detail is ignored whenever the source already has players,
                // even an empty list.
                return;
            }

            if (detail != null)
            {
                // Keeps only reservations whose team id equals this team's; a reservation with a
                // null team id never matches. For example, three reservations of which two belong
                // to this team yield two players.
                Players = detail.Reservations
                                .Where(x => x.FacilitySessionTeamId == model.FacilitySessionTeamId)
                                .Select(x => new FacilitySessionPlayer(x))
                                .ToList();
            }
        }

        public Guid FacilitySessionTeamId { get; set; }
        /// <summary>
        /// The hub's name for FacilitySessionTeamId.
        /// </summary>
        public Guid Id => FacilitySessionTeamId;
        public Guid FacilitySessionId { get; set; }
        public string Name { get; set; }
        public string PhoneUsername { get; set; }
        /// <summary>
        /// Connection id of the phone that picked this team.
        /// </summary>
        public string PhoneConnectionId { get; set; }
        public TeamColor ColorTypeId { get; set; }
        public DateTime SessionDate { get; set; }
        public IList<FacilitySessionPlayer> Players { get; set; }
        /// <summary>
        /// Select over a null Players throws ArgumentNullException, so this view needs Players to
        /// be set first.
        /// </summary>
        IList<IFacilitySessionPlayer> IFacilitySessionTeamTransportModel.Players => Players.Select(x => (IFacilitySessionPlayer) x).ToList();

        /// <summary>
        /// Reached only through Equals(object), after the null and exact type checks.
        /// </summary>
        protected bool Equals(FacilitySessionTeamTransportModel other)
        {
            return FacilitySessionTeamId.Equals(other.FacilitySessionTeamId);
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj))
            {
                return false;
            }

            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            if(obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((FacilitySessionTeamTransportModel) obj);
        }

        public override int GetHashCode()
        {
            return this.FacilitySessionTeamId.GetHashCode();
        }

        /// <summary>
        /// Returns null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
