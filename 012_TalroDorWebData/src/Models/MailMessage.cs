/*
 * Mail message entity owned by a company and sent by a user. It holds subject, body, content and
 * template body, schedule and send times, opened and sent counters, and links to its mailing
 * lists, player queries and per-copy logs. A new instance starts in the Editing status with a Guid
 * key, empty collections and a UTC creation time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class MailMessage
    {
        public MailMessage()
        {
            Id = Guid.NewGuid();
            // The collections start empty rather than null, so callers can add targets and logs
            // without a null check.
            MailingLists = new HashSet<MailingList>();
            PlayerQueries = new HashSet<PlayerQuery>();
            Status = MessageStatus.Editing;
            MailMessageLogs = new Collection<MailMessageLog>();
            CreatedDateTime = DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }
        public virtual Company Company { get; set; }

        [ForeignKey("Sender")]
        public int SenderId { get; set; }
        public virtual User Sender { get; set; }

        [ForeignKey("AutomaticEmail")]
        public Guid? AutomaticEmailId { get; set; }
        public virtual AutomaticEmail AutomaticEmail { get; set; }

        public MessageStatus Status { get; set; }

        public DateTime? ScheduledDateTime { get; set; }

        public DateTime? SentDateTime { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public long UserOpenedCount { get; set; }

        public long SentCount { get; set; }

        public string Content { get; set; }

        public string TemplateBody { get; set; }

        public ICollection<MailingList> MailingLists { get; set; }

        public ICollection<PlayerQuery> PlayerQueries { get; set; }

        public ICollection<MailMessageLog> MailMessageLogs { get; set; }
    }
}
