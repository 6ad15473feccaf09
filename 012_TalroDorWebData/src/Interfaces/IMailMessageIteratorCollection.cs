/*
 * Declares a source of recipient addresses that hands out MailMessageIteratorCursor values through
 * Next.
 */
using System.Collections.Generic;

namespace TalroDor.Web.Data.Interfaces
{
    public interface IMailMessageIteratorCollection
    {
        IEnumerable<string> GetToAddresses();

        MailMessageIteratorCursor Next();
    }
}
