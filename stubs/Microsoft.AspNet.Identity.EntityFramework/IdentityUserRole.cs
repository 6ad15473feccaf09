// Stand-in for Microsoft.AspNet.Identity.EntityFramework.IdentityUserRole<TKey>
// (ASP.NET Identity 2, not served): the user-to-role row (no member of it is read here).
namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUserRole<TKey>
    {
    }
}
