/*
 * A status report event that carries current ammo and total shot count.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventReportStatusPG : IMatchEvent
    {
        #region Properties

        short CurrentAmmo { get; }

        short TotalShotCount { get; }

        #endregion Properties
    }
}
