using PelbeNo.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for system information service.
    /// </summary>
    public interface ISystemInformationService
    {
        /// <summary>
        /// Gets the SystemInformation.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        SystemInformation GetSystemInformation();

        /// <summary>
        /// Saves the provided system information.
        /// </summary>
        void SaveSystemInformation(SystemInformation newSystemInformation);
    }
}
