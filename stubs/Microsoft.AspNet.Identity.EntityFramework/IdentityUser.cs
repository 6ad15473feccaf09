// Stand-in for Microsoft.AspNet.Identity.EntityFramework.IdentityUser<TKey, TLogin, TRole, TClaim>
// (ASP.NET Identity 2, not served): the key, user name and e-mail that TalroDor.Web.Data's User reads.
namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser<TKey, TLogin, TRole, TClaim>
        where TLogin : IdentityUserLogin<TKey>
        where TRole : IdentityUserRole<TKey>
        where TClaim : IdentityUserClaim<TKey>
    {
        public virtual TKey Id { get; set; }

        public virtual string UserName { get; set; }

        public virtual string Email { get; set; }
    }
}
