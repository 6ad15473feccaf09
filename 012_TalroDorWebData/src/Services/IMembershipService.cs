/*
 * Declares membership operations keyed mostly by player id. They cover membership history and
 * validity, renewal facility and credit card lookup, and listing memberships due for renewal and
 * cards due for expiration. They also cover membership email logging and finding members among
 * given player ids at a session time.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Services
{

    public interface IMembershipService
    {
        IEnumerable<PlayerMembershipHistory> GetPlayerMembershipHistory(int playerId);

        bool IsPlayerMembershipValid(int playerId);

        /// <summary>
        /// reservationFacility is optional and defaults to null.
        /// </summary>
        Facility GetNextMembershipRenewalFacility(int playerId, Facility reservationFacility = null);

        IEnumerable<PlayerMembershipHistory> GetMembershipsReadyForRenewal();

        PlayerCreditCard GetMembershipCreditCard(int playerId);

        /// <summary>
        /// includeRefundedMemberships defaults to false.
        /// </summary>
        PlayerMembershipHistory GetLatestMembership(int playerId, bool includeRefundedMemberships = false);

        IEnumerable<FacilitySessionReservation> GetPartiallyPaidReservations(int playerId);

        IEnumerable<PlayerCreditCard> GetCreditCardsReadyForExpiration();

        /// <summary>
        /// days defaults to 30 when omitted.
        /// </summary>
        IEnumerable<PlayerMembershipEmailLog> GetPlayerEmailLogs(int playerId, int days = 30);

        void AddEmailLog(int playerId, MembershipEmailType type);

        InventoryItem GetFacilityMembershipInventoryItem(Guid facilityId);

        IEnumerable<Player> GetMembers(List<int> appliedPlayerIds, DateTime sessionDateTimeUtc);
    }
}
