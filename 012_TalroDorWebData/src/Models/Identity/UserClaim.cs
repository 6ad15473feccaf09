using Microsoft.AspNet.Identity.EntityFramework;

namespace TalroDor.Web.Data.Models.Identity
{
    /// <summary>
    /// Our default user claim.
    /// </summary>
    public class UserClaim : IdentityUserClaim<int>
    {
    }
}
