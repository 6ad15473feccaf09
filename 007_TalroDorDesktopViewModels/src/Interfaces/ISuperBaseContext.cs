/*
 * Root context interface that exposes only the match session id, as a short.
 */
namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface ISuperBaseContext
    {
        short GetMatchSessionId();
    }
}
