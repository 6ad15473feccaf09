// Stand-in for Microsoft.AspNet.Identity.EntityFramework.IdentityUserLogin<TKey>
// (ASP.NET Identity 2, not served): an outside login of a user (no member of it is read here).
namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUserLogin<TKey>
    {
    }
}
