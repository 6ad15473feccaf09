/*
 * Reads the current system settings and saves a new set in one call.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ISystemInformationService
    {
        ISystemInformation GetSystemInformation();

        void SaveSystemInformation(ISystemInformation newSystemInformation);
    }
}
