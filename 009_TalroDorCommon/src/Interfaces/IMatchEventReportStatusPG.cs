/*
 * Status report event carrying current ammo and total shot count.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventReportStatusPG : IMatchEvent
    {
        short CurrentAmmo { get; }

        short TotalShotCount { get; }
    }
}
