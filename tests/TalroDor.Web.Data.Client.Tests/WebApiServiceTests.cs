using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Languages;
using Xunit;

namespace TalroDor.Web.Data.Client.Tests
{
    public class WebApiServiceTests
    {
        [Fact]
        public async Task LoginReturnsTheLicenceDetailsOfTheReply()
        {
            using (var server = new StandInServer("WebApiBaseAddress"))
            {
                server.Answer("/api/License/GetLoginAndGetLicenseDetails", 200,
                    "{\"Success\":true,\"Error\":null,\"LicenseDetails\":{\"City\":\"Springfield\",\"FeatureComponents\":[\"Shows\",\"Pos\"]}}");
                var service = new WebApiService();
                var loggedIn = false;
                // This flag shows that the event has already been raised by the time the awaited
                // login returns.
                service.SuccessfulLogin += (s, e) => loggedIn = true;

                var result = await service.LoginAndGetLicenseDetails("desk", "secret");

                Assert.True(result.Success);
                Assert.Equal("Springfield", result.LicenseDetails.City);
                Assert.Equal(new[] { "Shows", "Pos" }, result.LicenseDetails.FeatureComponents);
                Assert.True(service.HasLoginCredentials);
                Assert.True(loggedIn);
                var request = server.Requests.Single();
                Assert.StartsWith("/api/License/GetLoginAndGetLicenseDetails?version=2&macAddress=", request.Item2);
                // The credentials travel in a Basic Authorization header: "desk:secret" encoded as
                // UTF-8, then as Base64.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("desk:secret")), request.Item4);
            }
        }

        [Fact]
        public async Task RejectedLoginIsNotAnError()
        {
            using (var server = new StandInServer("WebApiBaseAddress"))
            {
                server.Answer("/api/License/GetLoginAndGetLicenseDetails", 401, "");
                var service = new WebApiService();

                var result = await service.LoginAndGetLicenseDetails("desk", "wrong");

                Assert.False(result.Success);
                Assert.Equal(DisplayResources.InvalidUsernamePassword, result.Error);
                Assert.False(service.HasLoginCredentials);
            }
        }

        [Fact]
        public async Task FailedCallsGiveFalseOrEmpty()
        {
            using (var server = new StandInServer("WebApiBaseAddress"))
            {
                server.Answer("/api/ping", 500, "");
                server.Answer("/api/Match/PostMatchUpload", 500, "");
                var service = new WebApiService();

                Assert.False(await service.VerifyLogin());
                Assert.False(await service.PostMatchUpload(new Match { Id = Guid.NewGuid() }));
                Assert.Empty(await service.GetFacilitySessions(PelbeNo.Common.Enums.SessionMode.Tactical));
                Assert.False(service.HasLoginCredentials);
            }
        }

        [Fact]
        public async Task MatchUploadPostsTheMatchAsJson()
        {
            using (var server = new StandInServer("WebApiBaseAddress"))
            {
                server.Answer("/api/Match/PostMatchUpload", 200, "true");
                var match = new Match
                {
                    Id = Guid.NewGuid(),
                    Name = "Domination",
                    ActualDuration = 300,
                    MatchTeams = new List<MatchTeam> { new MatchTeam { Id = Guid.NewGuid(), Name = "Alpha", Winner = true } }
                };

                Assert.True(await new WebApiService().PostMatchUpload(match));

                var request = server.Requests.Single();
                Assert.Equal("POST", request.Item1);
                // The recorded body is parsed as JSON to check that the match and its nested teams
                // are serialized under these property names.
                var body = JObject.Parse(request.Item3);
                Assert.Equal(match.Id, (Guid)body["Id"]);
                Assert.Equal("Domination", (string)body["Name"]);
                Assert.Equal(300, (long)body["ActualDuration"]);
                Assert.Equal("Alpha", (string)body["MatchTeams"][0]["Name"]);
                Assert.True((bool)body["MatchTeams"][0]["Winner"]);
            }
        }
    }
}
