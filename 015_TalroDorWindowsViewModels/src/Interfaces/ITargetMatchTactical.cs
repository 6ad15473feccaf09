/*
 * A target match result that adds hit counts and totals for good guys and bad guys.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ITargetMatchTactical : ITargetMatch
    {
        int GoodGuyHits { get; }

        int BadGuyHits { get; }

        int TotalBadGuys { get; }

        int TotalGoodGuys { get; }
    }
}
