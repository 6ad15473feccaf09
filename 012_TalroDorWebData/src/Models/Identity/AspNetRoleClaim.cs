/*
 * Role claim row with an integer key, a type/value pair of strings, and a RoleId foreign key
 * loading its Role.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models.Identity
{
    /// <summary>
    /// We can handle in our own code.
    /// </summary>
    public class AspNetRoleClaim
    {
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Names the Role navigation property, so RoleId is the column that links each claim to one
        /// role.
        /// </summary>
        [ForeignKey("Role")]
        public int RoleId { get; set; }

        public virtual Role Role { get; set; }

        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }
    }
}
