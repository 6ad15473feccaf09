/*
 * Links a user to a Language string, with a Guid key assigned at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class TranslatorUser
    {
        public TranslatorUser()
        {
            Id = Guid.NewGuid();
        }

        public string Language
        {
            get;
            set;
        }

        public User User
        {
            get;
            set;
        }

        /// <summary>
        /// Not nullable, so every record needs a user.
        /// </summary>
        [ForeignKey("User")]
        public int UserId
        {
            get;
            set;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }
    }
}
