/*
 * Tracks how many mail messages a company has sent against its monthly cap, with the month marked
 * by its first day. ReachedLimit is true when sending amountToSend more would exceed Limit. With
 * Limit 100 and Current 98, sending 2 is allowed and sending 3 is not.
 */
using System;
using System.Net.Mime;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data
{
    public class MailMessageLimit
    {
        public MailMessageLimit(uint limit, uint current, Guid companyId, DateTime firstOfMonth)
        {
            Limit = limit;
            Current = current;
            FirstOfMonth = firstOfMonth;
            CompanyId = companyId;
        }

        public MailMessageLimit(Company company, uint current, DateTime firstOfMonth)
        : this((uint)company.MailMessageLimit, current, company.Id, firstOfMonth)
        {
        }

        public Guid CompanyId { get; private set; }

        public DateTime FirstOfMonth { get; private set; }

        public uint Limit { get; set; }

        public uint Current { get; private set; }

        public void IncrementCurrent(uint amount)
        {
            lock (this)
            {
                Current += amount;
            }
        }

        public bool ReachedLimit(int amountToSend)
        {
            return Current + amountToSend > Limit;
        }
    }
}
