using Microsoft.AspNet.Identity.EntityFramework;

namespace TalroDor.Web.Data.Models.Identity
{
    /// <summary>
    /// Our custom user role class for identity users.
    /// </summary>
    public class UserRole : IdentityUserRole<int>
    {
    }
}
