/*
 * Links a player to another player as a friend, with request and acceptance dates. The composite
 * key is PlayerId then FriendId, so (A, B) and (B, A) are separate rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class PlayerFriend
    {
        public PlayerFriend()
        {
            Id = Guid.NewGuid();
        }

        public DateTime? AcceptedDate { get; set; }

        public virtual Player Friend { get; set; }

        [Key]
        [Column(Order = 1)]
        [ForeignKey("Friend")]
        public int FriendId { get; set; }

        /// <summary>
        /// Id is not part of the key: the constructor fills it, but it does not identify the row.
        /// </summary>
        public Guid Id { get; set; }

        public virtual Player Player { get; set; }

        [Key]
        [Column(Order = 0)]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public DateTime RequestedDate { get; set; }
    }
}
