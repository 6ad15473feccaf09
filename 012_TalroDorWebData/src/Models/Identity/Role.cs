/*
 * Identity role keyed by int, linked through UserRole, with a concurrency stamp string.
 */
using System;
using Microsoft.AspNet.Identity.EntityFramework;

namespace TalroDor.Web.Data.Models.Identity
{
    /// <summary>
    /// Our custom role class.
    /// </summary>
    public class Role : IdentityRole<int, UserRole>
    {
        /// <summary>
        /// Always computed from Name upper-cased invariantly; the empty setter throws assigned
        /// values away.
        /// </summary>
        public string NormalizedName
        {
            get => Name.ToUpperInvariant();
            set { }
        }
        public string ConcurrencyStamp { get; set; }
    }
}
