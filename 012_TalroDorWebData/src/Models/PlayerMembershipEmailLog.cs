/*
 * Logs that a membership email of a given type was sent to a player, and when. Unlike the other
 * models here it sets no Id on construction, so Id stays Guid.Empty until assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PlayerMembershipEmailLog
    {
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Player")]
        public int PlayerId { get; set; }

        public Player Player { get; set; }

        public MembershipEmailType MembershipEmailType { get; set; }

        public DateTime SentDateTime { get; set; }
    }
}
