// Stand-in for Microsoft.AspNet.Identity.EntityFramework.IdentityUserClaim<TKey>
// (ASP.NET Identity 2, not served): a claim held by a user (no member of it is read here).
namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUserClaim<TKey>
    {
    }
}
