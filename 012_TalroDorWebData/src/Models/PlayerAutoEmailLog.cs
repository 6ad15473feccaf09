/*
 * Logs an automatic email sent to a player for a CouponGroupType, with the message text. The
 * constructor gives each entry a new Guid key and stamps LastSendDateTime with the current UTC
 * time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PlayerAutoEmailLog
    {
        public PlayerAutoEmailLog()
        {
            Id = Guid.NewGuid();
            LastSendDateTime = System.DateTime.UtcNow;
        }

        public CouponGroupType CouponGroupType { get; set; }

        public Player Player { get; set; }

        /// <summary>
        /// The player key is an int, unlike the Guid keys of the other entities in these models.
        /// </summary>
        [ForeignKey("Player")]
        public int PlayerId { get; set; }

        [Key] 
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public DateTime LastSendDateTime { get; set; }
        public string Message { get; set; }
    }
}
