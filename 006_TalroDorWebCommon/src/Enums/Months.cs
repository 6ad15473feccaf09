/*
 * Month names with NotSpecified first, so Jan is 1 through Dec 12, matching calendar month
 * numbers.
 */
namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of months.
    /// </summary>
    public enum Months {
        NotSpecified,
        Jan,
        Feb,
        Mar,
        Apr,
        May,
        Jun,
        Jul,
        Aug,
        Sep,
        Oct,
        Nov,
        Dec
    }
}
