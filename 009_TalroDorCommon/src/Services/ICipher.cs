/*
 * Disguise and Reveal each map one string to another.
 */
namespace TalroDor.Common.Services
{
    public interface ICipher
    {
        string Disguise(string value);
        string Reveal(string value);
    }
}
