/*
 * Holds a username and password pair kept in CombatLicense.Credentials.
 */
namespace TalroDor.Common.Services
{
    public class Credentials
    {
        public string Password { get; set; }

        public string Username { get; set; }
    }
}
