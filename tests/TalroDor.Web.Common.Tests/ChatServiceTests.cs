/*
 * Drives ChatServiceSingleton through two helper classes. Chatter supplies the sender and the user
 * directory, and Hub records, in order, each operation that the returned result performs. Ban
 * state lives in the singleton and outlasts a single test, so the ban test unbans bob again and
 * the other tests only check users they never ban. Both admins, boss and talrodoradmin, appear as
 * "admin" in broadcasts.
 */
using System.Collections.Generic;
using TalroDor.Web.Common.Chat;
using TalroDor.Web.Common.Exceptions;
using Xunit;

namespace TalroDor.Web.Common.Tests
{
    public class ChatServiceTests
    {
        private static readonly Dictionary<string, int> UserIds = new Dictionary<string, int>
        {
            { "boss", 101 }, { "bob", 102 }, { "carl", 103 }, { "dora", 104 }, { "talrodoradmin", 105 }
        };

        private class Chatter : IChatContext
        {
            public Chatter(string userName)
            {
                UserName = userName;
            }

            public int UserId => FindUserId(UserName);
            public string UserName { get; }
            /// <summary>
            /// Unknown names map to 0, as "nobody" does in the refused ban.
            /// </summary>
            public int FindUserId(string userName) => UserIds.TryGetValue(userName, out var id) ? id : 0;
            /// <summary>
            /// Only boss and talrodoradmin are admins. The refused ban of talrodoradmin shows that
            /// one admin cannot ban another.
            /// </summary>
            public bool IsUserAdmin(string userName) => userName == "boss" || userName == "talrodoradmin";
        }

        private class Hub : IChatHubContext
        {
            public readonly List<string> Calls = new List<string>();
            public BroadcastMessageModel Last;

            public void Ban(int userId) => Calls.Add("ban " + userId);
            public void Broadcast(BroadcastMessageModel model) { Calls.Add("broadcast"); Last = model; }
            public void BroadcastToRequestor(BroadcastMessageModel model) => Calls.Add("requestor");
            public void Clear() => Calls.Add("clear");
            public void UnBan(int userId) => Calls.Add("unban " + userId);
        }

        /// <summary>
        /// A fresh Hub is made for each message, so Calls holds only the operations of that one
        /// request.
        /// </summary>
        private static Hub Send(string userName, string message)
        {
            var hub = new Hub();
            ChatServiceSingleton.Send(new SendRequest(new Chatter(userName), message)).Execute(hub);
            return hub;
        }

        [Fact]
        public void BannedUserCannotSendUntilUnbanned()
        {
            var ban = Send("boss", "/ban bob");
            // The ban is applied before its announcement is broadcast.
            Assert.Equal(new[] { "ban 102", "broadcast" }, ban.Calls);
            Assert.Equal("admin banned bob", ban.Last.Message);
            Assert.True(ChatServiceSingleton.IsUserBanned(102));
            Assert.Throws<CombatWebCommonException>(() => Send("bob", "hello"));

            var unban = Send("boss", "/unban bob");
            // The unban is the first of its calls, and after it bob's message goes out.
            Assert.Equal("unban 102", unban.Calls[0]);
            Assert.Equal("hello", Send("bob", "hello").Last.Message);
        }

        [Fact]
        public void CommandsAreRefusedToNonAdminsAndCannotBanAdminsOrUnknownUsers()
        {
            Assert.Throws<CombatWebCommonException>(() => Send("carl", "/ban dora"));
            Assert.Throws<CombatWebCommonException>(() => Send("boss", "/ban talrodoradmin"));
            Assert.Throws<CombatWebCommonException>(() => Send("boss", "/ban nobody"));
            // Because carl's ban of dora was refused, she stays unbanned.
            Assert.False(ChatServiceSingleton.IsUserBanned(104));
        }

        [Fact]
        public void ClearEmptiesTheRoomAndSaysWhoDidIt()
        {
            var hub = Send("boss", "/clear");

            Assert.Equal(new[] { "clear", "broadcast" }, hub.Calls);
            Assert.Equal("admin", hub.Last.UserName);
            Assert.Equal("cleared chat", hub.Last.Message);
        }

        [Fact]
        public void MessagesAreBroadcastWithTheSendersColourWithinTheLengthLimit()
        {
            var first = Send("dora", "hi all").Last;
            var second = Send("dora", "again").Last;

            Assert.Equal("dora", first.UserName);
            Assert.True(first.IsStandardMessage);
            // The same sender gets the same colour in separate messages.
            Assert.Equal(first.Color, second.Color);
            Assert.Equal("admin", Send("talrodoradmin", "maintenance tonight").Last.UserName);
            // A 751-character message and an empty one are both refused with
            // CombatWebCommonException.
            Assert.Throws<CombatWebCommonException>(() => Send("dora", new string('x', 751)));
            Assert.Throws<CombatWebCommonException>(() => Send("dora", ""));
        }
    }
}
