/*
 * Parses magnetic-stripe track text with CreditCardHelper.GetTrackData. The card number is cut to
 * its last four digits and the holder name is trimmed. The four expiry digits, read as year then
 * month, become the last second of that month.
 */
using System;
using TalroDor.Web.Data.Helpers;
using Xunit;

namespace TalroDor.Web.Data.Tests
{
    public class CreditCardHelperTests
    {
        [Fact]
        public void GoodTrackGivesLastFourDigitsHolderAndLastSecondOfExpiryMonth()
        {
            var result = CreditCardHelper.GetTrackData("B4111111111111111^DOE/JANE ^2512101000000000000?");

            Assert.True(result.Success);
            Assert.Equal("1111", result.MaskedCardNumber);
            Assert.Equal("DOE/JANE", result.CardHoldersName);
            Assert.Equal(new DateTime(2025, 12, 31, 23, 59, 59), result.CardExpiration);
        }

        [Fact]
        public void ExpiryInAnEarlierMonthStaysInItsYear()
        {
            var result = CreditCardHelper.GetTrackData("B5500000000000004^SMITH/JOHN^2702101");

            // 2027 is not a leap year, so February ends on the 28th.
            Assert.Equal(new DateTime(2027, 2, 28, 23, 59, 59), result.CardExpiration);
        }

        [Theory]
        [InlineData("E?")]
        [InlineData("B4111111111111111")]
        [InlineData("B4111111111111111^DOE/JANE^AB12")]
        public void BadTrackIsNotASuccess(string track)
        {
            Assert.False(CreditCardHelper.GetTrackData(track).Success);
        }
    }
}
