/*
 * Wraps a JSON web API behind IWebApiService, so callers get typed results instead of raw HTTP
 * responses. The constructor builds a single HttpClient with a configured base address and a JSON
 * Accept header, and every request goes through it. The basic-auth credentials set by Login or
 * LoginAndGetLicenseDetails stay on that client for all later calls, so endpoints that need
 * authentication depend on a login having run first. Nearly every method sends a GET, POST, PUT or
 * DELETE to a relative path, calls EnsureSuccessStatusCode, deserializes the body with
 * ReadAsAsync, and turns any failure into a per-method fallback such as false, null, an empty
 * collection or an error model. A successful login also sets HasLoginCredentials and raises
 * SuccessfulLogin.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Web.Common.Http;
using TalroDor.Web.Data.Interfaces;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Client
{
    /// <summary>
    /// The state shared by all methods is _client, with its default headers, and the
    /// HasLoginCredentials flag. Each request carries whatever credentials were last set on the
    /// client. Because failures become fallback values, a caller usually cannot tell a server
    /// refusal from a lost connection.
    /// </summary>
    public class WebApiService : IWebApiService
    {
        /// <summary>
        /// Most date query parameters use this format: month and day without leading zeros, a
        /// four-digit year, a 24-hour hour, and unpadded minutes and seconds. DateTime.ToString
        /// with a custom format replaces "/" and ":" with the current culture's date and time
        /// separators. Several methods below instead interpolate dates with default formatting and
        /// do not use this constant.
        /// </summary>
        private const string DateFormat = "M/d/yyyy H:m:s";
        /// <summary>
        /// Created once in the constructor and reused by every call. The base address, Accept
        /// header and basic-auth credentials all live on this instance, so changing any of them
        /// affects every request sent afterwards.
        /// </summary>
        private HttpClient _client;

        /// <summary>
        /// Raised through OnSuccessfulLogin only after VerifyLogin or LoginAndGetLicenseDetails
        /// gets a success status from the server. A failed attempt does not raise it.
        /// </summary>
        public event EventHandler SuccessfulLogin;
        /// <summary>
        /// Set to true after the first successful login check. Nothing in this class sets it back
        /// to false, so it records that some login succeeded, not that the credentials now on the
        /// client are valid.
        /// </summary>
        public bool HasLoginCredentials { get; private set; }

        public WebApiService()
        {
            // The client is built eagerly so that every method can use _client without checking
            // for null.
            CreateClient();
        }

        private void CreateClient()
        {
            // This assignment replaces the whole process-wide ServicePointManager protocol
            // setting, not only this client's. Connections in the process that rely on that
            // setting are then limited to TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Reads WebApiBaseAddress from the app settings and uses a built-in address when the
            // key is absent. Every method passes a relative path starting with "api/", which is
            // resolved against this base. The base therefore needs a trailing slash: without it,
            // Uri resolution replaces the last path segment instead of appending to it.
            _client = new HttpClient() { BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["WebApiBaseAddress"] ?? "https://sessionapi.example/") };

            // Asks for JSON on every request, which matches the JSON deserialization that
            // ReadAsAsync performs on the replies.
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Stores the credentials, then checks them with VerifyLogin and returns that result.
        /// </summary>
        public Task<bool> Login(string username, string password)
        {
            // The credentials are stored on the shared client before the check runs. If
            // VerifyLogin then fails, they stay in place for later requests.
            _client.SetBasicAuthentication(username, password);
            return VerifyLogin();
        }

        /// <summary>
        /// Checks the credentials currently on the client by calling api/ping. Any non-success
        /// status or network error makes it return false. On success it sets the flag and raises
        /// the event before returning true.
        /// </summary>
        public async Task<bool> VerifyLogin()
        {
            try
            {
                var response = await _client.GetAsync("api/ping");
                // Throws HttpRequestException for any status outside 2xx, for example 401 when the
                // password is wrong. The catch below turns that exception into false.
                response.EnsureSuccessStatusCode();

                // The flag is set before the event is raised, so handlers of SuccessfulLogin
                // already see HasLoginCredentials as true.
                HasLoginCredentials = true;
                OnSuccessfulLogin();

                return true;
            }
            catch (Exception e)
            {
                // The exception is discarded, so the caller only learns that the check did not
                // succeed.
                return false;
            }
        }

        /// <summary>
        /// Default time window for the overload below. The window ends 12 hours after now and
        /// starts at the earlier of today's UTC midnight and 12 hours before now.
        /// </summary>
        public Task<IEnumerable<FacilitySessionDayTransportModel>> GetFacilitySessions(SessionMode sessionModes)
        {
            var date = DateTime.UtcNow.Date;
            var date2 = DateTime.UtcNow.AddHours(-12);
            // Worked example: at 09:00 UTC, 12 hours earlier is 21:00 on the previous day, which
            // comes before midnight, so the window starts at 21:00 on the previous day. At 15:00
            // UTC, 12 hours earlier is 03:00, so the window starts at midnight. Either way the
            // window covers all of today so far and at least the last 12 hours.
            var utcStart = date < date2 ? date : date2;
            var utcEnd = DateTime.UtcNow.AddHours(12);
            return GetFacilitySessions(sessionModes, utcStart, utcEnd);
        }

        /// <summary>
        /// Fetches sessions between two instants. Both instants are formatted with DateFormat, and
        /// sessionModes is written in its default enum string form. The result is sorted by
        /// SessionDateTime, and any failure yields an empty list.
        /// </summary>
        public async Task<IEnumerable<FacilitySessionDayTransportModel>> GetFacilitySessions(SessionMode sessionModes, DateTime startDateTime, DateTime endDateTime)
        {
            try
            {
                var utcStartString = startDateTime.ToString(DateFormat);
                var utcEndString = endDateTime.ToString(DateFormat);

                // The placeholders are filled with start, end and modes, in that order.
                var uri = "api/sessionmanagment/getfacilitysessions?utcStart={0}&utcEnd={1}&sessionModes={2}".FormatWith(utcStartString, utcEndString, sessionModes);

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                var models = await response.Content.ReadAsAsync<IEnumerable<FacilitySessionDayTransportModel>>();

                // The sort happens on the client, ascending. OrderBy is deferred and stable, so
                // sorting runs when the caller enumerates the result, and sessions with equal
                // times keep the order the server sent.
                return models.OrderBy(x => x.SessionDateTime);
            }
            catch (Exception e)
            {
                // An empty list stands for both "no sessions" and "request failed", so callers
                // cannot tell the two apart.
                return new List<FacilitySessionDayTransportModel>();
            }
        }

        /// <summary>
        /// Gets the reservations for one session day and mode. The date uses DateFormat, and the
        /// result is an empty list on any failure.
        /// </summary>
        public async Task<IEnumerable<FacilitySessionReservationTransportModel>> GetFacilitySessionReservations(Guid facilitySessionId, DateTime utcSessionDate, SessionMode sessionMode)
        {
            try
            {
                var uri = $"api/sessionmanagment/GetFacilitySessionReservations?facilitySessionId={facilitySessionId}&utcSessionDate={utcSessionDate.ToString(DateFormat)}&sessionMode={sessionMode}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<FacilitySessionReservationTransportModel>>();                
            }
            catch (Exception e)
            {
                return new List<FacilitySessionReservationTransportModel>();
            }
        }

        /// <summary>
        /// Gets the reservation codes for one session day. The result is an empty list on any
        /// failure.
        /// </summary>
        public async Task<IEnumerable<ReservationCode>> GetFacilitySessionReservationCodes(Guid facilitySessionId, DateTime utcSessionDate)
        {
            try
            {
                var uri = $"api/sessionmanagment/GetFacilitySessionReservationCodes?facilitySessionId={facilitySessionId}&utcSessionDate={utcSessionDate.ToString(DateFormat)}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<ReservationCode>>();                
            }
            catch (Exception e)
            {
                return new List<ReservationCode>();
            }
        }

        /// <summary>
        /// Gets the details of one session day and mode. It returns null on any failure, so callers
        /// must check for null before using the result.
        /// </summary>
        public async Task<FacilitySessionDetailTransportModel> GetFacilitySessionDetails(Guid facilitySessionId, DateTime utcSessionDate, SessionMode sessionMode)
        {
            try
            {
                var uri = $"api/sessionmanagment/GetFacilitySessionDetails?facilitySessionId={facilitySessionId}&utcSessionDate={utcSessionDate.ToString(DateFormat)}&sessionMode={sessionMode}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<FacilitySessionDetailTransportModel>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a single session day. It returns null on failure, including a failed status or a
        /// body that cannot be deserialized.
        /// </summary>
        public async Task<FacilitySessionDayTransportModel> GetFacilitySessionDay(Guid facilitySessionId, DateTime utcSessionDate)
        {
            try
            {
                var uri = $"api/sessionmanagment/GetFacilitySessionDay?facilitySessionId={facilitySessionId}&utcSessionDate={utcSessionDate.ToString(DateFormat)}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<FacilitySessionDayTransportModel>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Marks a reservation as paid and returns the server's boolean reply. A failure also gives
        /// false, so false does not show whether the server refused or was never reached.
        /// </summary>
        public async Task<bool> PostReservationAsPaid(Guid facilitySessionReservationId, OrderStatus orderStatus, TransactionPaymentSource transactionPaymentSource)
        {
            try
            {
                // The transport model's constructor takes the order status first, then the
                // reservation id, then the payment source. This differs from this method's
                // parameter order.
                var response = await _client.PostAsJsonAsync("api/SessionManagment/PostReservationAsPaid", new MarkPaidReservationTransportModel(orderStatus, facilitySessionReservationId, transactionPaymentSource));
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts a whole session day and returns the server's boolean reply. The bare catch turns
        /// any failure into false.
        /// </summary>
        public async Task<bool> PostFacilitySession(FacilitySessionDayTransportModel facilitySessionTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/sessionmanagment/PostFacilitySession", facilitySessionTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Posts session details. It returns the server's boolean reply, or false on any failure.
        /// </summary>
        public async Task<bool> PostFacilitySessionDetails(FacilitySessionDetailTransportModel model)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/sessionmanagment/PostFacilitySessionDetail", model);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the arguments into a transfer model and posts it. Unlike its neighbours this
        /// method has no try/catch, so a non-success status, a network error or a bad body reaches
        /// the caller as an exception.
        /// </summary>
        public async Task<bool> PostSwapHostDevice(Guid sessionId, string oldHostAddress, string newHostAddress, string newDeviceName, short newDeviceTypeId)
        {
            var transfer = new SwapHostDeviceTransferModel()
            {
                FacilitySessionId = sessionId,
                CurrentHostAddress = oldHostAddress,
                NewHostAddress = newHostAddress,
                NewDeviceName = newDeviceName,
                NewDeviceTypeId = newDeviceTypeId
            };

            var response = await _client.PostAsJsonAsync("api/sessionmanagment/PostSwapHostDevice", transfer);
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsAsync<bool>();
        }

        /// <summary>
        /// Sends the toggle as a GET with the flag in the query string; bool.ToString writes it as
        /// "True" or "False". It returns the server's reply, or false on failure.
        /// </summary>
        public async Task<bool> ToggleHandicap(Guid facilitySessionReservationId, bool disableHandicap)
        {
            try
            {
                var uri = $"api/sessionmanagment/ToggleHandicap?facilitySessionReservationId={facilitySessionReservationId}&disableHandicap={disableHandicap}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as ToggleHandicap, using the hasSmgEasyReload flag. It returns false on any
        /// failure.
        /// </summary>
        public async Task<bool> ToggleSmgEasyReload(Guid facilitySessionReservationId, bool hasSmgEasyReload)
        {
            try
            {
                var uri = $"api/sessionmanagment/ToggleSmgEasyReload?facilitySessionReservationId={facilitySessionReservationId}&hasSmgEasyReload={hasSmgEasyReload}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Uploads a Match as JSON. It returns the server's boolean reply, or false on any failure.
        /// </summary>
        public async Task<bool> PostMatchUpload(Match match)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Match/PostMatchUpload", match);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Uploads an UnrankedMatch to its own endpoint. It returns false on any failure.
        /// </summary>
        public async Task<bool> PostUnrankedMatchUpload(UnrankedMatch match)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Match/PostUnrankedMatchUpload", match);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends an HTTP DELETE with the reservation id appended in Guid's default hyphenated form.
        /// It returns the server's reply, or false on failure.
        /// </summary>
        public async Task<bool> DeleteReservation(Guid facilitySessionReservationId)
        {
            try
            {
                var response = await _client.DeleteAsync("api/sessionmanagment/deletereservation?facilitySessionReservationId=" + facilitySessionReservationId);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a decimal from the server. On any failure it falls back to 1.0M, which callers
        /// cannot tell apart from a server reply of exactly 1.0.
        /// </summary>
        public async Task<decimal> GetExperienceModifier()
        {
            try
            {
                var response = await _client.GetAsync("api/Match/GetExperienceModifier");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<decimal>();
            }
            catch (Exception e)
            {
                return 1.0M;
            }
        }

        /// <summary>
        /// Logs in and fetches license details in one request, mapping each outcome to a
        /// LoginTransportModel. A 2xx reply returns the server's model and sets the flag and event.
        /// A 401 reply gives InvalidUsernamePassword. Any other status gives
        /// FailedToConnectToServer with the status code. A network failure that wraps a
        /// WebException reports that exception's status, and everything else becomes UnknownError.
        /// </summary>
        public async Task<LoginTransportModel> LoginAndGetLicenseDetails(string username, string password)
        {
            try
            {
                // The credentials go on the shared client first, so this request and every later
                // one are sent with them.
                _client.SetBasicAuthentication(username, password);

                // The value from CombatLicense.GetMachineId is sent as the macAddress query
                // parameter, alongside version=2.
                var macAddress = CombatLicense.GetMachineId();

                var response = await _client.GetAsync("api/License/GetLoginAndGetLicenseDetails?version=2&macAddress=" + macAddress);
                
                // Checks IsSuccessStatusCode rather than calling EnsureSuccessStatusCode, so that
                // the branches below can react to specific status codes without an exception being
                // thrown.
                if (response.IsSuccessStatusCode)
                {
                    // The server's model is returned as it arrives. Its Success field is not
                    // checked here, so the flag and the event follow from any 2xx reply.
                    var loginResults = await response.Content.ReadAsAsync<LoginTransportModel>();

                    HasLoginCredentials = true;
                    OnSuccessfulLogin();

                    return loginResults;
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // The 401 branch returns before the SetBasicAuthentication call below, so the
                    // rejected credentials remain on the client.
                    return new LoginTransportModel()
                    {
                        Success = false,
                        Error = DisplayResources.InvalidUsernamePassword
                    };
                }

                // Only non-success codes other than 401 reach this point. It passes null for both
                // username and password to SetBasicAuthentication before reporting the status.
                _client.SetBasicAuthentication(null, null);

                return new LoginTransportModel()
                {
                    Success = false,
                    Error = DisplayResources.FailedToConnectToServer.FormatWith(response.StatusCode)
                };
            }
            catch (HttpRequestException exception)
            {
                // On .NET Framework, GetAsync wraps lower-level failures such as a refused
                // connection or a failed name lookup in an HttpRequestException whose inner
                // exception is a WebException. That exception's Status, such as ConnectFailure,
                // goes into the message.
                if (exception.InnerException is WebException webException)
                {
                    return new LoginTransportModel()
                    {
                        Success = false,
                        Error = DisplayResources.FailedToConnectToServer.FormatWith(webException.Status)
                    };
                }


                // Any HttpRequestException without an inner WebException, such as one thrown for
                // other transport errors, is reported as UnknownError.
                return new LoginTransportModel()
                {
                    Success = false,
                    Error = DisplayResources.UnknownError
                };
            }
            catch (Exception e)
            {
                // Covers everything else, including deserialization errors and exceptions thrown
                // by GetMachineId. None of the catch branches change the credentials set above.
                return new LoginTransportModel()
                {
                    Success = false,
                    Error = DisplayResources.UnknownError
                };
            }
        }

        /// <summary>
        /// Fetches the picture through the helper and returns an empty array when the result is
        /// null. The JSON serializer reads a base64 string into byte[]. This method has no catch,
        /// so a request or parse failure that surfaces at this await reaches the caller.
        /// </summary>
        public async Task<byte[]> GetPlayerPicture(int id)
        {
            return await TryGetContentFromHttpResponse<byte[]>("api/SessionManagment/GetPlayerPicture?id=" + id) ?? new byte[0];
        }

        /// <summary>
        /// A null result is replaced by an error response built with ToError, so callers always get
        /// an object back.
        /// </summary>
        public async Task<ConvertDeviceResponse> GetConvertDeviceRequest()
        {
            return await TryGetContentFromHttpResponse<ConvertDeviceResponse>("api/ConvertDevice") ?? ConvertDeviceResponse.ToError("Failed GetConvertDeviceRequest");
        }
        
        /// <summary>
        /// Sends a PUT to the same path as GetConvertDeviceRequest, with the current UTC time as
        /// the JSON body. The HTTP method decides which server action runs: GET reads the request,
        /// PUT creates it, and POST logs a conversion. Any failure is wrapped with ToException.
        /// </summary>
        public async Task<ConvertDeviceResponse> SendConvertDeviceRequest()
        {
            try
            {
                var response = await _client.PutAsJsonAsync("api/ConvertDevice", DateTime.UtcNow);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ConvertDeviceResponse>();
            }
            catch (Exception e)
            {
                return ConvertDeviceResponse.ToException(e);
            }
        }

        /// <summary>
        /// Posts a conversion message to api/ConvertDevice. It returns the server's response, or a
        /// ToException wrapper of the failure.
        /// </summary>
        public async Task<ConvertDeviceResponse> LogConversion(ConvertDeviceMessage convertDeviceMessage)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ConvertDevice", convertDeviceMessage);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ConvertDeviceResponse>();
            }
            catch (Exception e)
            {
                return ConvertDeviceResponse.ToException(e);
            }
        }

        /// <summary>
        /// Posts the requested equipment groups and returns the server's response. A failure is
        /// returned as ArmoryEquipmentResponse.ToException rather than thrown.
        /// </summary>
        public async Task<ArmoryEquipmentResponse> GetArmoryEquipmentResponse(IEnumerable<ArmoryEquipmentRequestGroup> armoryEquipmentRequestGroups)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryEquipmentResponse", armoryEquipmentRequestGroups);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryEquipmentResponse>();
            }
            catch (Exception e)
            {
                return ArmoryEquipmentResponse.ToException(e);
            }
        }

        /// <summary>
        /// Posts a new armory task location. On failure it returns a response carrying false and
        /// e.ToString(), which includes the exception type, message and stack trace.
        /// </summary>
        public async Task<ArmoryTaskLocationResponseTransportModel> ArmoryTaskAddLocation(ArmoryTaskAddLocationTransportModel crudTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskAddLocation", crudTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskLocationResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskLocationResponseTransportModel(false, e.ToString());
            }
        }

        /// <summary>
        /// Deletes an armory task location through a POST. Failures come back as a false response
        /// holding the full exception text.
        /// </summary>
        public async Task<ArmoryTaskLocationResponseTransportModel> ArmoryTaskDeleteLocation(ArmoryTaskDeleteLocationTransportModel armoryTaskDeleteLocationTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskDeleteLocation", armoryTaskDeleteLocationTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskLocationResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskLocationResponseTransportModel(false, e.ToString());
            }
        }

        /// <summary>
        /// Posts a client update for armory tasks. On failure it returns a response carrying false
        /// and the full exception text.
        /// </summary>
        public async Task<ArmoryTaskClientUpdateResponseTransportModel> ArmoryTaskClientUpdate(ArmoryTaskClientUpdateTransportModel armoryTaskClientUpdateTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskClientUpdate", armoryTaskClientUpdateTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskClientUpdateResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskClientUpdateResponseTransportModel(false, e.ToString());
            }
        }

        /// <summary>
        /// Posts a new armory task group. The failure response passes null, false, false and the
        /// exception text to the response constructor.
        /// </summary>
        public async Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskAddGroup(ArmoryTaskAddGroupTransportModel armoryTaskAddGroupTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskAddGroup", armoryTaskAddGroupTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskGroupResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskGroupResponseTransportModel(null, false, false, e.ToString());
            }
        }

        /// <summary>
        /// Updates an armory task group. Failures use the same null, false, false and
        /// exception-text response as ArmoryTaskAddGroup.
        /// </summary>
        public async Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskUpdateGroup(ArmoryTaskGroupUpdateTransportModel armoryTaskGroupUpdateTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskUpdateGroup", armoryTaskGroupUpdateTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskGroupResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskGroupResponseTransportModel(null, false, false, e.ToString());
            }
        }

        /// <summary>
        /// Deletes an armory task group through a POST. Failures are shaped the same way as the add
        /// and update calls.
        /// </summary>
        public async Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskDeleteGroup(ArmoryTaskDeleteGroupTransportModel armoryTaskDeleteGroupTransportModel)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/ArmoryEquipment/ArmoryTaskDeleteGroup", armoryTaskDeleteGroupTransportModel);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ArmoryTaskGroupResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new ArmoryTaskGroupResponseTransportModel(null, false, false, e.ToString());
            }
        }

        /// <summary>
        /// Looks up equipment by unique address, device type and facility through the helper. The
        /// await inside this try catches failures raised during the request or deserialization and
        /// returns null, which is also what a null body gives. The address is inserted into the
        /// query as it is.
        /// </summary>
        public async Task<FacilityEquipmentTransportModel> GetFacilityEquipmentLocalId(Guid facilityId, DeviceType deviceType, string uniqueAddress)
        {
            try
            {
                return await TryGetContentFromHttpResponse<FacilityEquipmentTransportModel>(
                    $"api/ArmoryEquipment/GetLocalId?uniqueAddress={uniqueAddress}&deviceType={deviceType}&facilityId={facilityId}");
            }
            catch (Exception e)
            {
                return null;
            }
        }
        

        /// <summary>
        /// sessionDate is interpolated with default DateTime formatting instead of DateFormat, so
        /// its text follows the current culture's default pattern. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<PlayerSkillResponse>> GetUpdatedPlayerSkills(Guid facilitySessionId, DateTime sessionDate)
        {
            try
            {
                return await TryGetContentFromHttpResponse<IEnumerable<PlayerSkillResponse>>(
                    $"api/Match/GetUpdatedPlayerSkills?facilitySessionId={facilitySessionId}&sessionDate={sessionDate}");
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the patch notes for a device type, with deviceType written as its enum name. It
        /// returns null on failure.
        /// </summary>
        public async Task<IEnumerable<PatchReleaseTransportModel>> GetPatchNotes(DeviceType deviceType)
        {
            try
            {
                return await TryGetContentFromHttpResponse<IEnumerable<PatchReleaseTransportModel>>(
                                    $"api/ArmoryEquipment/GetPatchNotes?deviceType={deviceType}");
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Hands back GetContentFromHttpResponse's task without awaiting it. Failures during the
        /// request or deserialization therefore surface where the caller awaits the task. Callers
        /// either wrap that await in their own try/catch or apply ?? to a null result.
        /// </summary>
        private Task<TEntity> TryGetContentFromHttpResponse<TEntity>(string uri)
        {
            try
            {
                return GetContentFromHttpResponse<TEntity>(uri);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a GET, throws on any status outside 2xx, and deserializes the body as TEntity. It
        /// has no error handling of its own.
        /// </summary>
        private async Task<TEntity> GetContentFromHttpResponse<TEntity>(string uri)
        {
            var response = await _client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsAsync<TEntity>();
        }

        /// <summary>
        /// Protected and virtual so that a subclass can change how the login notification is
        /// raised. The null-conditional call makes it do nothing when there are no subscribers.
        /// </summary>
        protected virtual void OnSuccessfulLogin()
        {
            SuccessfulLogin?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Uploads translations. On failure it returns UploadResponse.ToError with the full
        /// exception text instead of throwing.
        /// </summary>
        public async Task<UploadResponse> UploadTranslations(UploadRequest uploadRequest)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Translation/Upload", uploadRequest);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<UploadResponse>();
            }
            catch (Exception e)
            {
                return UploadResponse.ToError(e.ToString());
            }
        }

        /// <summary>
        /// Posts the string itself as the JSON body, so it is sent as a JSON string literal. On
        /// failure it returns a ToError response holding the exception text.
        /// </summary>
        public async Task<DownloadLanguageResourcesResponse> DownloadLanguageResources(string value)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Translation/Download", value);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<DownloadLanguageResourcesResponse>();
            }
            catch (Exception e)
            {
                return DownloadLanguageResourcesResponse.ToError(e.ToString());
            }
        }

        /// <summary>
        /// Gets the inventory items through the helper. The surrounding catch turns a failure into
        /// null.
        /// </summary>
        public async Task<IEnumerable<InventoryItemTransportModel>> GetInventoryItems()
        {
            try
            {
                return await TryGetContentFromHttpResponse<IEnumerable<InventoryItemTransportModel>>("api/PointOfSales/GetInventoryItems");
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the inventory categories. It returns null on any failure or when the body is null.
        /// </summary>
        public async Task<IEnumerable<InventoryCategoryTransportModel>> GetInventoryCategories()
        {
            try
            {
                return await TryGetContentFromHttpResponse<IEnumerable<InventoryCategoryTransportModel>>("api/PointOfSales/GetInventoryCategories");
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the facility record. It returns null on failure.
        /// </summary>
        public async Task<Facility> GetFacility()
        {
            try
            {
                return await TryGetContentFromHttpResponse<Facility>("api/PointOfSales/GetFacility");
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The date is interpolated with default formatting rather than DateFormat. It returns null
        /// on failure.
        /// </summary>
        public async Task<IEnumerable<OrderTransportModel>> GetOrders(DateTime date)
        {
            try
            {
                var uri = $"api/PointOfSales/GetOrders?date={date}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<OrderTransportModel>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the list of discounts. It returns null on failure, where the session lookups above
        /// return an empty list.
        /// </summary>
        public async Task<IEnumerable<DiscountTransportModel>> GetDiscounts()
        {
            try
            {
                var uri = "api/PointOfSales/GetDiscounts";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<DiscountTransportModel>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the most recent change fund. It returns null on failure.
        /// </summary>
        public async Task<ChangeFund> GetLatestChangeFund()
        {
            try
            {
                var uri = "api/PointOfSales/GetLatestChangeFund";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ChangeFund>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a change fund and returns the server's boolean reply, or false on failure.
        /// </summary>
        public async Task<bool> PostChangeFund(ChangeFund changeFund)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostChangeFund", changeFund);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks an order up by its number. The Guid overload below uses a separate GetOrderById
        /// endpoint.
        /// </summary>
        public async Task<OrderTransportModel> GetOrder(int orderNumber)
        {
            try
            {
                var uri = $"api/PointOfSales/GetOrder?orderNumber={orderNumber}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<OrderTransportModel>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks an order up by its Guid id. It returns null on failure.
        /// </summary>
        public async Task<OrderTransportModel> GetOrder(Guid orderId)
        {
            try
            {
                var uri = $"api/PointOfSales/GetOrderById?id={orderId}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<OrderTransportModel>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a gift card by id. It returns null on failure.
        /// </summary>
        public async Task<GiftCard> GetGiftCard(Guid id)
        {
            try
            {
                var uri = $"api/GiftCard/GetGiftCardById?id={id}";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<GiftCard>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The redeem code is appended to the query string as it is. It returns null when the
        /// lookup fails.
        /// </summary>
        public async Task<GiftCardTransportModel> GetVerifyGiftCardResult(string redeemCode)
        {
            try
            {
                var uri = "api/GiftCard/GetGiftCardByCode?redeemCode=" + redeemCode;

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<GiftCardTransportModel>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the breaking news articles. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<BreakingNewsArticle>> GetBreakingNewsArticles()
        {
            try
            {
                var uri = "api/NewsArticles/GetBreakingNewsArticles";

                var response = await _client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<BreakingNewsArticle>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a point-of-sale order. Every failure gives the same "Connection could not be
        /// established." result, including a reachable server that returns an error status or a
        /// body that cannot be parsed.
        /// </summary>
        public async Task<PosOrderResultTransportModel> PostPosOrder(OrderTransportModel order)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostPosOrder", order);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<PosOrderResultTransportModel>();
            }
            catch (Exception e)
            {
                return new PosOrderResultTransportModel
                {
                    Successful = false,
                    Message = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// Completes a partial order. Failures use the same fixed connection message as
        /// PostPosOrder.
        /// </summary>
        public async Task<PosOrderResultTransportModel> PostPosCompletePartialOrder(OrderTransportModel order)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostPosCompletePartialOrder", order);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<PosOrderResultTransportModel>();
            }
            catch (Exception e)
            {
                return new PosOrderResultTransportModel
                {
                    Successful = false,
                    Message = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// Posts a refund request. It returns the server's result, or the fixed connection-failure
        /// result.
        /// </summary>
        public async Task<PosOrderResultTransportModel> PostRefundOrder(RefundRequest refundRequest)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostRefundOrder", refundRequest);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<PosOrderResultTransportModel>();
            }
            catch (Exception e)
            {
                return new PosOrderResultTransportModel
                {
                    Successful = false,
                    Message = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// Only Pin is set on the model, so UserId keeps its default value. The server checks the
        /// PIN as a manager PIN.
        /// </summary>
        public async Task<PosOrderResultTransportModel> PostManagerPinRequest(string pin)
        {
            try
            {
                var transport = new ValidateUserPinTransportModel
                {
                    Pin = pin
                };

                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostManagerPinRequest", transport);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<PosOrderResultTransportModel>();
            }
            catch (Exception e)
            {
                return new PosOrderResultTransportModel
                {
                    Successful = false,
                    Message = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// Sends both the PIN and the user id to be checked. Failures give the fixed
        /// connection-failure result.
        /// </summary>
        public async Task<PosOrderResultTransportModel> PostUserPinRequest(string pin, int userId)
        {
            try
            {
                var transport = new ValidateUserPinTransportModel
                {
                    Pin = pin,
                    UserId = userId
                };

                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostUserPinRequest", transport);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<PosOrderResultTransportModel>();
            }
            catch (Exception e)
            {
                return new PosOrderResultTransportModel
                {
                    Successful = false,
                    Message = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// Posts a gift card purchase. Unlike the point-of-sale calls, a failure reports e.Message
        /// as the error text.
        /// </summary>
        public async Task<GiftCardPurchaseResponseTransportModel> PostGiftCardPurchaseRequest(GiftCardPurchaseRequestTransportModel purchaseRequest)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/GiftCard/PostPurchaseRequest", purchaseRequest);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<GiftCardPurchaseResponseTransportModel>();
            }
            catch (Exception e)
            {
                return new GiftCardPurchaseResponseTransportModel()
                {
                    Successful = false,
                    ErrorMessage = e.Message
                };
            }
        }

        /// <summary>
        /// Wraps the gift card id and redeem code in a transport model and posts it. It returns the
        /// server's boolean reply, or false on failure.
        /// </summary>
        public async Task<bool> PostGiftCardRedeemCode(Guid giftCardId, string redeemCode)
        {
            try
            {
                var request = new GiftCardRedeemCodeTransportModel()
                {
                    GiftCardId = giftCardId,
                    RedeemCode = redeemCode
                };

                var response = await _client.PostAsJsonAsync("api/GiftCard/PostGiftCardRedeemCode", request);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// The flag is sent in the query string as "True" or "False". It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<GiftCard>> GetGiftCardsToAssign(bool loadCompletedFromToday)
        {
            try
            {
                var response = await _client.GetAsync("api/GiftCard/GetGiftCardsToAssign?loadCompletedFromToday=" + loadCompletedFromToday);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<GiftCard>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Tests a coupon. A failure is reported as an invalid coupon with the connection message,
        /// so callers cannot tell it apart from a rejected coupon by IsValid alone.
        /// </summary>
        public async Task<ApplyCouponResultTransportModel> PostCouponTest(VerifyCouponViewModel model)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostCouponTest", model);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<ApplyCouponResultTransportModel>();
            }
            catch (Exception e)
            {
                return new ApplyCouponResultTransportModel
                {
                    IsValid = false,
                    ValidationMessage = "Connection could not be established."
                };
            }
        }

        /// <summary>
        /// utcFromDateTime is interpolated with default formatting, not DateFormat. It returns null
        /// on failure.
        /// </summary>
        public async Task<IEnumerable<FacilitySessionDayTransportModel>> GetUnpaidFacilitySessionReservations(DateTime utcFromDateTime)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetUnpaidFacilitySessionReservations?utcFromDateTime={utcFromDateTime}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<FacilitySessionDayTransportModel>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Uploads a collection of shows. The bare catch turns any failure into false.
        /// </summary>
        public async Task<bool> PostShowsUpload(IEnumerable<Show> shows)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Show/PostShowsUpload", shows);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets all shows. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<Show>> GetShows()
        {
            try
            {
                var response = await _client.GetAsync("api/Show/GetShows");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<Show>>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the mission cards. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<MissionCard>> GetMissionCards()
        {
            try
            {
                var response = await _client.GetAsync("api/Automation/GetMissionCards");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<MissionCard>>();
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the show cards. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<ShowCard>> GetShowCards()
        {
            try
            {
                var response = await _client.GetAsync("api/Automation/GetShowCards");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<ShowCard>>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the facility fields. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<FacilityField>> GetFacilityFields()
        {
            try
            {
                var response = await _client.GetAsync("api/Account/GetFacilityFields");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<FacilityField>>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a mission card. It returns the server's boolean reply, or false on any failure.
        /// </summary>
        public async Task<bool> PostMissionCard(MissionCard missionCard)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Automation/PostMissionCard", missionCard);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Posts a show card. It returns false on any failure.
        /// </summary>
        public async Task<bool> PostShowCard(ShowCard showCard)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/Automation/PostShowCard", showCard);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a mission card with an HTTP DELETE, passing the card id in the query string. It
        /// returns false on failure.
        /// </summary>
        public async Task<bool> DeleteMissionCard(Guid cardId)
        {
            try
            {
                var response = await _client.DeleteAsync("api/Automation/DeleteMissionCard?cardId=" + cardId);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a show card the same way as DeleteMissionCard.
        /// </summary>
        public async Task<bool> DeleteShowCard(Guid cardId)
        {
            try
            {
                var response = await _client.DeleteAsync("api/Automation/DeleteShowCard?cardId=" + cardId);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a nullable decimal, so a JSON null from the server comes back as null. That is the
        /// same value a failed request produces.
        /// </summary>
        public async Task<decimal?> GetSafeDropCurrentCash(Guid shiftId, Guid facilityComputerId)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetSafedropCurrentCash?shiftId={shiftId}&facilityComputerId={facilityComputerId}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<decimal?>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the server to email an order receipt. It returns the server's boolean reply, or
        /// false on failure.
        /// </summary>
        public async Task<bool> EmailOrderReceipt(EmailOrderReceiptTransportModel model)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostEmailOrderReceipt", model);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
               return false;
            }
        }

        /// <summary>
        /// Gets the employee accounts for a facility. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<UserTransportModel>> GetEmployeeAccounts(Guid facilityId)
        {
            try
            {

                var response = await _client.GetAsync($"api/Account/GetEmployeeAccounts?facilityId={facilityId}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<UserTransportModel>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the active shift for a facility computer. It returns null on failure.
        /// </summary>
        public async Task<Shift> GetActiveShift(Guid facilityComputerId)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetActiveShift?facilityComputerId={facilityComputerId}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<Shift>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the last shift for a facility computer. It returns null on failure.
        /// </summary>
        public async Task<Shift> GetLastShift(Guid facilityComputerId)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetLastShift?facilityComputerId={facilityComputerId}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<Shift>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a plain decimal and widens it to decimal?, so null here comes only from the catch.
        /// </summary>
        public async Task<decimal?> GetShiftExpectedCashTotal(Guid shiftId, Guid facilityComputerId)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetShiftExpectedCashTotal?shiftId={shiftId}&facilityComputerId={facilityComputerId}");
                response.EnsureSuccessStatusCode();

                var cash = await response.Content.ReadAsAsync<decimal>();
                return cash;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the shifts that are ready for a bank deposit. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<Shift>> GetBankDepositReadyShifts()
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetBankDepositReadyShifts");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<Shift>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses its own formatter instead of PostAsJsonAsync. Newtonsoft's default
        /// ReferenceLoopHandling is Error, which throws when the object graph points back to an
        /// object already being serialized. Ignore skips such references, so a Shift graph with
        /// cycles still serializes.
        /// </summary>
        public async Task<bool> PostShift(Shift model)
        {
            try
            {
                var jsonFormatter = new JsonMediaTypeFormatter();
                jsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

                var response = await _client.PostAsync("api/PointOfSales/PostShift", model, jsonFormatter);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts a safe drop and returns the SafeDrop the server sends back. It returns null on
        /// failure.
        /// </summary>
        public async Task<SafeDrop> PostSafeDrop(SafeDrop model)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/PostSafeDrop", model);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<SafeDrop>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts to the CreateBankDeposit endpoint. It returns the server's boolean reply, or false
        /// on failure.
        /// </summary>
        public async Task<bool> PostBankDeposit(BankDepositTransportModel model)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/PointOfSales/CreateBankDeposit", model);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Pushes the settings to the server, then mirrors them into the local license provider
        /// only when the server replied true. The provider is resolved before the try block, so a
        /// failure to resolve it propagates to the caller.
        /// </summary>
        public async Task<bool> UpdateFacilityComputer(FacilityComputerSettings facilityComputer)
        {
            var licenseProvider = Container.GetObject<ILicenseProvider>();
            var success = false;

            try
            {
                var response = await _client.PostAsJsonAsync("api/License/UpdateFacilityComputer", facilityComputer);
                response.EnsureSuccessStatusCode();

                // If the server replies true, success becomes true and the finally block updates
                // the local provider before true is returned. A false reply or any exception
                // leaves success false, and the local copy stays unchanged.
                success = await response.Content.ReadAsAsync<bool>();
                return success;
            }
            catch (Exception e)
            {
                return success;
            }
            finally
            {
                // The finally block runs after the return value has been decided, on both the
                // normal path and the exception path.
                if (success)
                {
                    licenseProvider.UpdateFacilityComputer(facilityComputer);
                }
            }
        }

        public async Task<BankDeposit> GetLastBankDeposit()
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetLastBankDeposit");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<BankDeposit>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public async Task<SafeDrop> GetLastSafeDrop(Guid facilityComputerId)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetLastSafeDrop?facilityComputerId={facilityComputerId}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<SafeDrop>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public async Task<bool> UpdateMembershipCreditCard(int playerId, PosTransactionTransportModel creditCard)
        {
            try
            {
                var response = await _client.PostAsJsonAsync($"api/PointOfSales/UpdateMembershipCreditCard?playerId={playerId}", creditCard);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the local date from DateTime.Now, unlike GetFacilitySessions, whose default window
        /// is built from UTC.
        /// </summary>
        public Task<IEnumerable<UnrankedSession>> GetUnrankedSessions()
        {
            return GetUnrankedSessions(DateTime.Now.Date);
        }

        /// <summary>
        /// Fetches unranked sessions for a date formatted with DateFormat. It then links each child
        /// object back to its parent before returning the sessions.
        /// </summary>
        public async Task<IEnumerable<UnrankedSession>> GetUnrankedSessions(DateTime sessionDate)
        {
            try
            {
                var response = await _client.GetAsync($"api/UnrankedSession/GetUnrankedSessions?sessionDate={sessionDate.ToString(DateFormat)}");
                response.EnsureSuccessStatusCode();

                var sessions = await response.Content.ReadAsAsync<IEnumerable<UnrankedSession>>();

                // Newtonsoft deserializes an IEnumerable<T> into a List<T>, so each pass walks the
                // same objects that are returned. These passes point each group and team at its
                // session, and each player at its group or team, so the graph can be walked upward
                // from any player.
                sessions.ForEach(x => x.UnrankedSessionGroups.ForEach(y => y.UnrankedSession = x));
                sessions.ForEach(x => x.UnrankedSessionGroups.ForEach(y => y.UnrankedSessionGroupPlayers.ForEach(z => z.UnrankedSessionGroup = y)));

                sessions.ForEach(x => x.UnrankedSessionTeams.ForEach(y => y.UnrankedSession = x));
                sessions.ForEach(x => x.UnrankedSessionTeams.ForEach(y => y.Players.ForEach(z => z.UnrankedSessionTeam = y)));

                return sessions;
            }
            catch (Exception e)
            {
                // Any failure, whether in the request or in the linking passes, gives an empty
                // array rather than null.
                return new UnrankedSession[0];
            }
        }

        /// <summary>
        /// Fetches one unranked session and links its groups, teams and players back to their
        /// parents in the same way as GetUnrankedSessions. A null body makes the first ForEach
        /// throw NullReferenceException. Both catches return null.
        /// </summary>
        public async Task<UnrankedSession> GetUnrankedSessionDetails(Guid id)
        {
            try
            {
                var response = await _client.GetAsync($"api/UnrankedSession/GetUnrankedSessionDetails?id={id}");
                response.EnsureSuccessStatusCode();

                var session = await response.Content.ReadAsAsync<UnrankedSession>();

                session.UnrankedSessionGroups.ForEach(x => x.UnrankedSession = session);
                session.UnrankedSessionTeams.ForEach(x => x.UnrankedSession = session);

                session.UnrankedSessionGroups.ForEach(x => x.UnrankedSessionGroupPlayers.ForEach(y => y.UnrankedSessionGroup = x));
                session.UnrankedSessionTeams.ForEach(x => x.Players.ForEach(y => y.UnrankedSessionTeam = x));

                return session;
            }
            catch (NullReferenceException e)
            {
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The address is appended to the query string as it is, and the toggle is sent as a GET.
        /// It returns false on failure.
        /// </summary>
        public async Task<bool> ToggleEquipmentDisable(string zigbeeAddress)
        {
            try
            {
                var response = await _client.GetAsync("api/UnrankedSession/ToggleEquipmentDisable?zigbeeAddress=" + zigbeeAddress);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the disabled equipment. It returns null on failure.
        /// </summary>
        public async Task<IEnumerable<FacilityEquipmentTransportModel>> GetDisabledFacilityEquipment()
        {
            try
            {
                var response = await _client.GetAsync("api/UnrankedSession/GetDisabledFacilityEquipment");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<FacilityEquipmentTransportModel>>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the unranked templates. It returns an empty array on failure rather than null.
        /// </summary>
        public async Task<IEnumerable<UnrankedTemplate>> GetUnrankedTemplates()
        {
            try
            {
                var response = await _client.GetAsync("api/UnrankedSession/GetUnrankedTemplates");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<IEnumerable<UnrankedTemplate>>();
            }
            catch (Exception e)
            {
                return new UnrankedTemplate[0];
            }
        }

        /// <summary>
        /// Posts an unranked session. It returns the server's boolean reply, or false on failure.
        /// </summary>
        public async Task<bool> PostUnrankedSession(UnrankedSession unrankedSession)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/UnrankedSession/PostUnrankedSession", unrankedSession);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts an unranked session group. It returns false on failure.
        /// </summary>
        public async Task<bool> PostUnrankedSessionGroup(UnrankedSessionGroup unrankedSessionGroup)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/UnrankedSession/PostUnrankedSessionGroup", unrankedSessionGroup);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts an unranked template. It returns false on failure.
        /// </summary>
        public async Task<bool> PostUnrankedTemplate(UnrankedTemplate unrankedTemplate)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/UnrankedSession/PostUnrankedTemplate", unrankedTemplate);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts all the teams in one request body. It returns false on failure.
        /// </summary>
        public async Task<bool> PostUnrankedSessionTeams(IEnumerable<UnrankedSessionTeam> unrankedTeams)
        {
            try
            {
                var response = await _client.PostAsJsonAsync("api/UnrankedSession/PostUnrankedSessionTeams", unrankedTeams);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes an unranked template with an HTTP DELETE, passing the template id in the query
        /// string.
        /// </summary>
        public async Task<bool> DeleteUnrankedTemplate(Guid templateId)
        {
            try
            {
                var response = await _client.DeleteAsync("api/UnrankedSession/DeleteUnrankedTemplate?templateId=" + templateId);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes an unranked session with an HTTP DELETE. It returns false on failure.
        /// </summary>
        public async Task<bool> DeleteUnrankedSession(Guid sessionId)
        {
            try
            {
                var response = await _client.DeleteAsync("api/UnrankedSession/DeleteUnrankedSession?sessionId=" + sessionId);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a gift ticket by id. It returns null on failure.
        /// </summary>
        public async Task<GiftTicket> GetGiftTicket(Guid id)
        {
            try
            {
                var response = await _client.GetAsync($"api/PointOfSales/GetGiftTicket?id={id}");
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<GiftTicket>();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Uploads an error report, serialized from its runtime object. It returns false when the
        /// upload itself fails.
        /// </summary>
        public async Task<bool> UploadErrorReport(IErrorReport report)
        {

            try
            {
                var response = await _client.PostAsJsonAsync("api/Errors/UploadErrorReport", report);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsAsync<bool>();

            }
            catch (Exception e)
            {
                return false;
            }

        }
    }
}
