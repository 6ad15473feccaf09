/*
 * Marks the assembly non-CLS-compliant so the uint count below is allowed, then declares a
 * cursor-style mail sender.
 */
[assembly: System.CLSCompliant(false)]

namespace TalroDor.Web.Data.Interfaces
{
    public interface IMailMessageIterator
    {
        bool IsDone { get; }

        int NumberOfRecipients { get; }

        bool MoveNext();

        void Send();

        uint NumberOfDistinctRecipients { get; }
    }
}
