// Stand-in for Microsoft.AspNet.Identity.EntityFramework.IdentityRole<TKey, TUserRole>
// (ASP.NET Identity 2, not served): the key and name that TalroDor.Web.Data's Role reads.
namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityRole<TKey, TUserRole>
        where TUserRole : IdentityUserRole<TKey>
    {
        public TKey Id { get; set; }

        public string Name { get; set; }
    }
}
