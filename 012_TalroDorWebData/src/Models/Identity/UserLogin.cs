using Microsoft.AspNet.Identity.EntityFramework;

namespace TalroDor.Web.Data.Models.Identity
{
    /// <summary>
    /// Added this for IdentityDbContext when using the UserStore.
    /// </summary>
    public class UserLogin : IdentityUserLogin<int>
    {
    }
}
