/*
 * Stores one picture string for each player, keyed by PlayerId, with the time it was last updated.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public  class PlayerPicture
    {
        [Key, Column(Order = 0)]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public virtual Player Player { get; set; }

        public string Picture { get; set; }

        public DateTime LastUpdatedDateTime { get; set; }
    }
}
