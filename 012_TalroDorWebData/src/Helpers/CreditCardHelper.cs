/*
 * Reads card-swipe track text into a CreditCardTrackDataTransportModel. Only input starting with
 * "B" is parsed. Any parse error is swallowed, so callers get a model whose Success stays false.
 */
using TalroDor.Web.Data.TransferModels;
using System;

namespace TalroDor.Web.Data.Helpers
{
    public static class CreditCardHelper
    {
        #region Methods

        public static CreditCardTrackDataTransportModel GetTrackData(string creditCardSwipeTrackData)
        {
            var transportData = new CreditCardTrackDataTransportModel();

            // If starts with B, then not empty track data. If success, will be set true.
            if (creditCardSwipeTrackData.StartsWith("B"))
            {
                try
                {
                    var split = creditCardSwipeTrackData.Split('^');
                    transportData.MaskedCardNumber = split[0].Substring(split[0].Length - 4);
                    // Fields are split on '^'. Field 2 holds the two-digit year and month. Example
                    // "2512": year 2025, month 13 rolls to January 2026, and one second earlier
                    // gives 2025-12-31 23:59:59, the last second of the expiry month.
                    var year = int.Parse(split[2].Substring(0, 2)) + 2000;
                    var month = int.Parse(split[2].Substring(2, 2)) + 1;
                    if (month == 13)
                    {
                        month = 1;
                        year++;
                    }
                    
                    transportData.CardExpiration = new DateTime(year, month, 1, 0, 0, 0).Subtract(new TimeSpan(0,0,0,1));
                    transportData.CardHoldersName = split[1].Trim();
                    transportData.Success = true;
                }
                catch (Exception) { }
            }

            return transportData;
        }
        #endregion
    }
}
