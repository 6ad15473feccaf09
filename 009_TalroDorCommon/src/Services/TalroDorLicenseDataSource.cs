/*
 * Loads a CombatLicense and saves one passed to Update.
 */
namespace TalroDor.Common.Services
{
    public interface TalroDorLicenseDataSource
    {
        CombatLicense Load();
        void Update(CombatLicense combatLicense);
    }
}
