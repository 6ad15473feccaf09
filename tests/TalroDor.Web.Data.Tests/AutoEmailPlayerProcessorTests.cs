/*
 * Drives AutoEmailPlayerProcessor over three rankings in which two players share an email address.
 * The processor mails each distinct address once, issuing a new coupon for each mail and rendering
 * its redeem code into the body. It logs every player, and the player whose address was already
 * mailed gets a log message naming it instead of a second mail.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using TalroDor.Web.Data.Interfaces;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.Services;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using Xunit;

namespace TalroDor.Web.Data.Tests
{
    public class AutoEmailPlayerProcessorTests
    {
        /// <summary>
        /// The four-argument overload joins address, subject and body with bars so the assertions
        /// can split them apart. The other overloads keep only the address.
        /// </summary>
        private class RecordingSmtpProvider : ISmtpProvider
        {
            public readonly List<string> Sent = new List<string>();

            public void SendGeneralHtmlMessage(string toAddress, string subject, string body) => Sent.Add(toAddress + "|" + subject + "|" + body);
            public void SendGeneralHtmlMessage(string toAddress, string bccAddress, string subject, string body) => Sent.Add(toAddress);
            public void SendGeneralMessage(string toAddress, string subject, string body) => Sent.Add(toAddress);
            public void SendGeneralMessage(string toAddress, string bccAddress, string subject, string body) => Sent.Add(toAddress);
        }

        private class CouponRenderer : IAutoEmailTemplateRenderer
        {
            private string _code;

            /// <summary>
            /// Remembers the code of the coupon it was last given, so each render puts in the
            /// coupon issued for that mail.
            /// </summary>
            public void Update(GlobalPlayerRanking globalPlayerRanking, Coupon coupon, Facility facility, MailMessageLog mailMessageLog) => _code = coupon.RedeemCode;
            public string Render(string template) => template.Replace("{code}", _code);
        }

        private static GlobalPlayerRanking Ranking(int playerId, string email)
        {
            return new GlobalPlayerRanking { PlayerId = playerId, Player = new Player { UserId = playerId, User = new User { Email = email } } };
        }

        [Fact]
        public void MailsEachAddressOnceWithItsOwnCouponAndLogsTheDuplicate()
        {
            var service = new Mock<IAutoEmailService>();
            var playerLogs = new List<PlayerAutoEmailLog>();
            service.Setup(x => x.InsertPlayerLog(It.IsAny<PlayerAutoEmailLog>())).Callback<PlayerAutoEmailLog>(playerLogs.Add);
            var smtp = new RecordingSmtpProvider();
            var mailMessage = new MailMessage { Subject = "Your coupon", Body = "Code {code}", MailMessageLogs = new List<MailMessageLog>() };
            var couponGroup = new CouponGroup { CouponGroupType = CouponGroupType.Birthday };
            // The 6 given to UniqueCodeHelper matches the six-character codes asserted below.
            var processor = new AutoEmailPlayerProcessor(new CouponRenderer(), new UniqueCodeHelper(6), mailMessage, service.Object, smtp, couponGroup, new Facility());

            processor.ProcessGlobalPlayerRanking(Ranking(1, "a@example.test"));
            processor.ProcessGlobalPlayerRanking(Ranking(2, "a@example.test"));
            processor.ProcessGlobalPlayerRanking(Ranking(3, "b@example.test"));

            Assert.Equal(new[] { "a@example.test", "b@example.test" }, smtp.Sent.Select(x => x.Split('|')[0]));
            // Strips the "Code " prefix from the rendered body, leaving only the coupon's redeem
            // code.
            var codes = smtp.Sent.Select(x => x.Split('|')[2].Substring("Code ".Length)).ToList();
            Assert.All(codes, code => Assert.Equal(6, code.Length));
            Assert.NotEqual(codes[0], codes[1]);
            service.Verify(x => x.InsertCoupon(It.IsAny<Coupon>()), Times.Exactly(2));
            Assert.Equal(2, mailMessage.MailMessageLogs.Count);
            // Every player is logged in the order processed, including the one who got no mail.
            // Only that player's log message names the shared address.
            Assert.Equal(new[] { 1, 2, 3 }, playerLogs.Select(x => x.PlayerId));
            Assert.Contains("a@example.test", playerLogs[1].Message);
            Assert.True(string.IsNullOrEmpty(playerLogs[0].Message));
        }
    }
}
