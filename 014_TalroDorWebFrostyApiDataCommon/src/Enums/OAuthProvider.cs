/*
 * Names the OAuth provider of a company connection: Google (0) or Facebook (1).
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum OAuthProvider
    {
        Google,
        Facebook
    }
}
