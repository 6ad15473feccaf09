namespace TalroDor.Common.Interfaces
{
    public interface ITargetMatchTacticalAssault : ITargetMatch
    {
        int BadGuyHits { get; }
        int GoodGuyHits { get; }
        int TotalBadGuys { get; }
        int TotalGoodGuys { get; }
    }
}
