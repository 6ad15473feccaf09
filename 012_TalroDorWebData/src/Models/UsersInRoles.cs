/*
 * Maps the webpages_UsersInRoles table: one row per user and role, keyed by UserId then RoleId.
 * Only UserId has a navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    [Table("webpages_UsersInRoles")]
    public class UsersInRoles
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("User")]
        public int UserId { get; set; }
        public virtual User User { get; set; }
        [Key]
        [Column(Order = 2)]
        public int RoleId { get; set; }
    }
}
