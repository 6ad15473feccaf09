/*
 * Builds a one-line summary of monthly email use, combining a localized label, the used and
 * allotted counts and a percentage.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class MailMessageAllotmentTransportModel
    {
        private const string AllotmentFormat = "{0}: {1} of {2} ({3})";
        private const string OneHunderedPercent = "100%";
        private const string PercentFormat = "{0:0%}";
        private const string ZeroPercent = "0%";

        public MailMessageAllotmentTransportModel(int allotment, int used)
        {
            Used = used;
            Allotment = allotment;
        }

        public int Allotment { get; private set; }

        public int Used { get; private set; }

        public string GetAllotmentMessage() => AllotmentFormat.FormatWith(
            DisplayResources.MaximumEmailsPerMonth, Used, Allotment, GetPercentUsage());

        private string GetPercentUsage()
        {
            // An allotment or usage below 1 reports 0%, which also avoids dividing by zero. Usage
            // above the allotment is capped at 100% while the counts still show, as in 70 of 60
            // (100%).
            if (Allotment < 1 || Used < 1)
            {
                return ZeroPercent;
            }

            if (Used > Allotment)
            {
                return OneHunderedPercent;
            }

            // The 0% custom format multiplies by 100 and drops decimals, so 45 of 60 gives 0.75
            // and shows 75%, and 2 of 3 shows 67%.
            return PercentFormat.FormatWith((double)Used / (double)Allotment);
        }
    }
}
