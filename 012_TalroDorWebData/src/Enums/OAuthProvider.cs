/*
 * Two OAuth providers: Google is 0 and Facebook is 1.
 */
namespace TalroDor.Web.Data.Enums
{
    public enum OAuthProvider
    {
        Google = 0,
        Facebook = 1,
    }
}
