/*
 * The shared base context, which gives the match session id as a short.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ISuperBaseContext
    {
        #region Methods

        short GetMatchSessionId();

        #endregion Methods
    }
}
