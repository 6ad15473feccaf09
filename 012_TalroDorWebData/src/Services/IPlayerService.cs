/*
 * Declares the player data contract. It finds players by int id, Guid alternate id, card id, user
 * name, email or phone, and covers registration and waivers, rankings per session mode and device,
 * reservations and reservation codes. It also covers friendships and friend requests, contact,
 * subscription and picture updates, geocoding and facility distances, credit cards, export,
 * search, wall content, timelines and per-year summaries. Three members return a Task, and two of
 * them take a PlayerWallContentContext.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Services
{
    public interface IPlayerService
    {
        /// <summary>
        /// The GetPlayer overloads are told apart by key type: int id, Guid alternate id or string
        /// card id. Each defaults includePlayerCreditCards to false.
        /// </summary>
        Player GetPlayer(int id, bool includePlayerCreditCards = false);

        Player GetPlayer(Guid alternateId, bool includePlayerCreditCards = false);

        Player GetPlayer(string cardId, bool includePlayerCreditCards = false);

        /// <summary>
        /// The two-string overload takes a user name and an email address, so it does not clash
        /// with the single-string card id lookup.
        /// </summary>
        Player GetPlayer(string userName, string emailAddress);

        List<Player> GetPlayers(IEnumerable<int> ids);

        Task<IEnumerable<Player>> GetPlayersCreatedWithinDateRangeAsync(PlayerWallContentContext playerWallContentContext);

        /// <summary>
        /// Returns a List rather than a single Player, unlike GetPlayerByUserName.
        /// </summary>
        List<Player> GetPlayersByEmailAddress(string emailAddress);

        Player GetPlayerByUserName(string userName);

        Player RegisterPlayer(Player player, string cardId);

        Player RegisterFacilityGuestAccount(Player player, string emailAddress);

        bool HasSignedFacilityWaivers(Guid facilityId, int userId);

        void SignWaiver(int userId, Guid facilityWaiverId, string signatureImageSource, string guardianSignatureImageSource);

        bool IsUsernameAvailable(string username);
        bool IsUsernameAvailable(string username, int currentUserId);

        string GetUserName(int userId);

        bool AssignIdCard(int userId, string cardId);

        /// <summary>
        /// includeMembershipAndCreditCards defaults to true, the opposite default from
        /// includePlayerCreditCards on the GetPlayer overloads.
        /// </summary>
        GlobalPlayerRanking GetPlayerRanking(SessionMode sessionMode, int userId, bool includeMembershipAndCreditCards = true);

        PlayerDeviceRanking GetPlayerDeviceRanking(int userId, DeviceType deviceType, SessionMode sessionMode);

        List<PlayerDeviceRanking> GetPlayerDeviceRankings(int userId, SessionMode sessionMode);

        List<FacilitySessionReservation> GetActivePlayerReservations(int playerId);
        /// <summary>
        /// excludedReservationCodes holds nullable Guids, so the sequence may carry null entries.
        /// </summary>
        List<ReservationCode> GetActiveReservationCodes(int currentUserId, IEnumerable<Guid?> excludedReservationCodes);
        FacilitySessionReservation GetPlayerReservation(Guid id);

        List<FacilitySessionReservation> GetReservationsByCode(Guid reservationCodeId);

        ReservationCode GetReservationCode(Guid id);

        /// <summary>
        /// onlyActiveCode has no default, so every caller of the string-code lookup states it.
        /// </summary>
        ReservationCode GetReservationCode(string code, bool onlyActiveCode);

        FacilityWaiver GetNextUnsignedFacilityWaiver(Guid facilityId, int userId);

        Player FinalizePlayerRegistration(Player player);

        SessionMode GetPlayersLastPlayedSessionMode(int playerId);

        List<FacilitySessionReservation> GetPlayerReservations(int playerId, DateTime beginDate, DateTime endDate);

        List<FacilitySessionReservation> GetPlayerReservations(IEnumerable<int> playerIds, DateTime beginDate, DateTime endDate);

        Task<IEnumerable<FacilitySessionReservation>> GetPlayerReservationsAsync(PlayerWallContentContext playerWallContentContext);

        /// <summary>
        /// The caller passes in the IFacilityService, and this interface depends on that service
        /// only through this parameter.
        /// </summary>
        IEnumerable<ReservationAndCodeTransport> GetActiveReservationsForPlayerAndFriends(int playerId, int limit,
            IFacilityService facilityService);

        /// <summary>
        /// Takes playerId before sessionMode, the reverse of GetPlayerRanking's parameter order.
        /// </summary>
        GlobalPlayerRanking GetGlobalPlayerRanking(int playerId, SessionMode sessionMode);

        DatabaseOperationResult UpdatePlayerContactInformation(PlayerContactInformationTransportModel playerContactInformationTransportModel);

        bool UpdatePlayerEmailAddress(int userId, string emailAddress);

        /// <summary>
        /// Keyed by the Guid alternate identifier rather than the int user id, with all three flags
        /// required together.
        /// </summary>
        bool UpdateSubscription(Guid alternateIdentifier, bool receivesNewsletter, bool allowFriendEmail, bool allowFriendText);

        void SaveLastViewedSessionMode(int userId, SessionMode sessionMode);

        List<PlayerWaiver> GetPlayerWaivers(Guid facilityId, int playerId);

        List<PlayerWaiver> GetPlayerWaiversFromCompany(Guid companyId, int playerId);

        PlayerWaiver GetPlayerWaiver(Guid facilityWaiverId, int playerId);

        List<Player> GetPlayersWithoutGeocoding(int remainingTakes);

        List<Player> GetPlayersWithGeocoding(Guid facilityId);

        void SavePlayerGeocode(Player player);

        List<Player> GetPlayersWithoutGender();

        List<PlayerFacilityGeoLocationTransportModel> GetPlayersWithoutDistance(int limit);

        void SavePlayers(List<Player> players);

        void SavePlayerFacilityDistances(List<PlayerFacilityDistance> playerFacilityDistances);

        List<PlayerFriend> GetPlayerFriends(int playerId);

        IEnumerable<PlayerFriend> GetPlayerFriendsWaitingOnApproval(int playerId);

        PlayerFriend GetMatchingPlayerFriendship(int playerId, int friendId);

        PlayerFriend RequestPlayerFriend(int playerId, int friendId);

        /// <summary>
        /// Both flags are nullable bools, unlike the non-nullable flags of UpdateSubscription.
        /// </summary>
        void SaveFriendNotifications(int userId, bool? allowFriendEmail, bool? allowFriendText);

        void SaveFriendRequestConfiguration(FriendRequestConfiguration configuration, int playerId);

        /// <summary>
        /// force defaults to false.
        /// </summary>
        void SavePlayer(Player player, bool force = false);

        void RemoveFriend(int playerId, int friendId);

        /// <summary>
        /// ApproveFriend is overloaded. This one takes a player and friend id pair and returns
        /// void; the one further down takes a single friend request Guid and returns a
        /// DatabaseOperationResult.
        /// </summary>
        void ApproveFriend(int playerId, int friendId);

        /// <summary>
        /// Returns a List of players despite the singular method name.
        /// </summary>
        List<Player> GetPlayerByPhoneNumber(string phoneNumber);

        bool UpdatePlayerPicture(int userId, string picture);

        PlayerPicture GetPlayerPicture(int userId);

        IEnumerable<ExportPlayer> GetExportPlayers();

        IEnumerable<ExportPlayer> GetExportPlayersForCompany(Guid companyId);
        IEnumerable<ExportPlayer> GetExportPlayersForFacility(Guid facilityId);

        /// <summary>
        /// GetPlayerRequestedFriendTransportModelBy is overloaded on a Guid id and an int playerId,
        /// and the two are told apart only by parameter type.
        /// </summary>
        PlayerRequestedFriendTransportModel GetPlayerRequestedFriendTransportModelBy(Guid id);
        DatabaseOperationResult ApproveFriend(Guid friendRequestId);

        PlayerRequestedFriendTransportModel GetPlayerRequestedFriendTransportModelBy(int playerId);
        IEnumerable<Player> GetFriendsForPlayerFromMatch(int playerId, Guid matchId);

        /// <summary>
        /// Returns an array of User, unlike the Player lists returned by the other email lookups.
        /// </summary>
        User[] GetUsersByPlayerEmailAddress(string emailAddress);
        IEnumerable<GlobalPlayerRanking> LoadGlobalPlayerRanking(int[] playerIds);
        SearchResponse Search(SearchRequest searchRequest);
        Task<WallContentResponse> GetWallContent(WallContentRequest wallContentRequest);

        TimelineResponse GetTimeline(TimelineRequest timelineRequest);

        /// <summary>
        /// includeExpired defaults to false in both overloads, and the second also takes a
        /// companyId.
        /// </summary>
        IEnumerable<PlayerCreditCard> GetPlayerCreditCards(int playerId, bool includeExpired = false);
        IEnumerable<PlayerCreditCard> GetPlayerCreditCards(int playerId, Guid companyId, bool includeExpired = false);

        PlayerCreditCard GetPlayerCreditCard(Guid id);

        /// <summary>
        /// Both flags are required, so each caller decides on updating the expiration and on
        /// allowing disable of recurring payment.
        /// </summary>
        PlayerCreditCard UpdatePlayerCreditCard(PlayerCreditCard card, bool updateExpiration, bool allowDisableOfRecurringPayment);

        void RemovePlayerCreditCard(Guid id);

        void UnsubscribeEmailAddress(string emailAddress);

        void UnsubscribeEmailAddresses(IEnumerable<string> emailAddress);

        /// <summary>
        /// Takes a dictionary keyed by email address string with a string value per entry, unlike
        /// the two unsubscribe methods above, which take addresses only.
        /// </summary>
        void FixOrUnsubscribeEmailAddresses(IDictionary<string, string> emailAddresses);

        void RemovePlayerPersonalInformation(int playerId);

        /// <summary>
        /// The per-year queries are keyed by a year int and a username string, not by player id.
        /// </summary>
        IEnumerable<FacilitySessionSummary> GetPlayerSummariesByYear(int year, string username);

        IEnumerable<MatchPlayerAchievement> GetPlayerAchievementsByYear(int year, string username);
        IEnumerable<MatchPlayer> GetMatchPlayersByYear(int year, string username);
    }
}
