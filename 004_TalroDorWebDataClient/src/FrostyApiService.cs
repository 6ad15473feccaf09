/*
 * Talks to the leaderboard web API over one HttpClient. Login puts basic credentials on that
 * client and confirms them with a ping, so the leaderboard queries run with those same
 * credentials. Each query builds its whole path from its arguments, formats dates with the
 * round-trip "o" pattern under the invariant culture, and reads the JSON body into a
 * LeaderboardGetResponse. Failures of any kind, from bad status codes to unreadable bodies, come
 * back as false or null rather than exceptions, so callers must check the result. A successful
 * check also sets HasLoginCredentials and raises SuccessfulLogin.
 */
using TalroDor.Web.Common.Enums;
using TalroDor.Web.Common.Http;
using TalroDor.Web.Data.Models;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Client
{
    public class FrostyApiService : IFrostyApiService
    {
        private HttpClient _client;
        /// <summary>
        /// Round-trip format gives the full date and time with fractional seconds, plus an offset
        /// or Z when the value's Kind carries one.
        /// </summary>
        private const string DateFormat = "o";
        public event EventHandler SuccessfulLogin;

        public FrostyApiService()
        {
            // Setup barracks connection
            CreateClient();
        }

        public bool HasLoginCredentials { get; private set; }

        private void CreateClient()
        {
            // This sets the protocol for the whole process, not just this client, and limits every
            // later ServicePointManager connection to TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12; // need to use the same one the API is using
            _client = new HttpClient();

            // Setup HttpClient for working with API
            _client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
            _client.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["FrostyApiBaseAddress"] ?? "https://frostyapi.talrodor.example/api/v1/");
        }

        /// <summary>
        /// The credentials stay on the shared client, so they apply to every later request, even
        /// when the ping fails.
        /// </summary>
        public Task<bool> Login(string username, string password)
        {
            _client.SetBasicAuthentication(username, password);
            return VerifyLogin();
        }

        public async Task<bool> VerifyLogin()
        {
            try
            {
                var response = await _client.GetAsync("api/ping");
                response.EnsureSuccessStatusCode();
                // A failed check returns false but leaves HasLoginCredentials as an earlier
                // success set it.
                HasLoginCredentials = true;
                OnSuccessfulLogin();
                return true;
            }
            catch (Exception)
            {
                // Response not SuccessCode is most likely due to invalid user/password
                return false;
            }
        }

        protected virtual void OnSuccessfulLogin()
        {
            SuccessfulLogin?.Invoke(this, EventArgs.Empty);
        }

        public async Task<LeaderboardGetResponse> GetLeaderboardCustom(Guid id, DateTime asOfDateTime, int pageNumber)
        {
            try
            {
                // This query uses GetAsync, without the barracks-mode header that the all-time and
                // timed queries add.
                var request = $"leaderboard/{id}/{asOfDateTime.ToString(DateFormat, CultureInfo.InvariantCulture)}/{pageNumber}";
                var response = await _client.GetAsync(request);
                response.EnsureSuccessStatusCode();
                var leaderboardGetResponse = await response.Content.ReadAsAsync<LeaderboardGetResponse>();
                return leaderboardGetResponse;
            }
            catch (Exception)
            {
                // Null would indicate an error occurred so handle it accordingly
                return null;
            }
        }

        public async Task<LeaderboardGetResponse> GetLeaderboardAllTime(
            
            LeaderboardType sortBy = LeaderboardType.Score, 
            int pageSize = 15,
            int pageNumber = 1,
            Guid? facilityId = null,
            LeaderboardFriendType friendType = LeaderboardFriendType.None, 
            int? targetUserId = null
            )
        {
            try
            {
                // Enums print by member name and a null targetUserId prints as nothing. The
                // defaults therefore give leaderboard/allTime/Score/15/1/{Guid.Empty}/None/ with a
                // trailing slash. A null facilityId is sent as Guid.Empty.
                var request = $"leaderboard/allTime/{sortBy}/{pageSize}/{pageNumber}/{facilityId ?? Guid.Empty}/{friendType}/{targetUserId}";
                using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, request))
                {
                    // The header goes on this message only, so it does not stay on the shared
                    // client for other calls.
                    httpRequestMessage.Headers.Add("barracks-mode", "BARRACKS_MODE_KEY");
                    // The two using blocks dispose the message and the response once the body is
                    // read, whether the call succeeds or fails.
                    using (var response = await _client.SendAsync(httpRequestMessage))
                    {
                        response.EnsureSuccessStatusCode();
                        var leaderboardGetResponse = await response.Content.ReadAsAsync<LeaderboardGetResponse>();
                        return leaderboardGetResponse;
                    }
                }
            }
            catch (Exception)
            {
                // Null would indicate an error occurred so handle it accordingly
                return null;
            }
        }

        public async Task<LeaderboardGetResponse> GetLeaderboardTimed(
             DateTime startDate, 
             DateTime endDate,
             LeaderboardType sortBy = LeaderboardType.Score,
             int pageSize = 15,
             int pageNumber = 1,
             Guid? facilityId = null,
             LeaderboardFriendType friendType = LeaderboardFriendType.None, 
             int? targetUserId = null
            )
        {
            try
            {
                // Both bounds are formatted the same way, so each one's Kind decides whether an
                // offset appears in it.
                var start = startDate.ToString(DateFormat, CultureInfo.InvariantCulture);
                var end = endDate.ToString(DateFormat, CultureInfo.InvariantCulture);

                var request = $"leaderboard/{start}/{end}/{sortBy}/{pageSize}/{pageNumber}/{facilityId ?? Guid.Empty}/{friendType}/{targetUserId}";
                using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, request))
                {
                    httpRequestMessage.Headers.Add("barracks-mode", "BARRACKS_MODE_KEY");
                    using (var response = await _client.SendAsync(httpRequestMessage))
                    {
                        response.EnsureSuccessStatusCode();
                        var leaderboardGetResponse = await response.Content.ReadAsAsync<LeaderboardGetResponse>();
                        return leaderboardGetResponse;
                    }
                }
            }
            catch (Exception)
            {
                // Null would indicate an error occurred so handle it accordingly
                return null;
            }
        }

        public async Task<LeaderboardGetResponse> GetLeaderboardLastSession(
            LeaderboardType sortBy = LeaderboardType.Score, 
            int pageSize = 15, 
            int pageNumber = 1, 
            Guid? facilityId = null, 
            Guid? facilityFieldId = null
            )
        {
            try
            {
                // Unlike the other paths, this one ends with a literal slash and carries
                // facilityFieldId. A null for either id is sent as Guid.Empty.
                var request = $"leaderboard/lastSession/{sortBy}/{pageSize}/{pageNumber}/{facilityId ?? Guid.Empty}/{facilityFieldId ?? Guid.Empty}/";
                var response = await _client.GetAsync(request);
                response.EnsureSuccessStatusCode();
                var leaderboardGetResponse = await response.Content.ReadAsAsync<LeaderboardGetResponse>();
                return leaderboardGetResponse;
            }
            catch (Exception)
            {
                // Null would indicate an error occurred so handle it accordingly
                return null;
            }
        }       
    }
}
