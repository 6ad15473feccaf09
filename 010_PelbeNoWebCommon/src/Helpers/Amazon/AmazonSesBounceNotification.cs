/*
 * Plain data classes with no logic that mirror the fields of Amazon SES bounce and complaint
 * notifications, plus the queue envelope whose Type and Message strings carry such a notification.
 * A bounce holds its type, subtype, time and bounced recipients. A complaint holds its complained
 * recipients, time and message id.
 */
using System;
using System.Collections.Generic;

namespace PelbeNo.Web.Common.Helpers.Amazon
{
    public class AmazonSesBounce
    {
        public string BounceType { get; set; }
        public string BounceSubType { get; set; }
        public DateTime Timestamp { get; set; }
        public List<AmazonSesBouncedRecipient> BouncedRecipients{ get; set; }
    }

    public class AmazonSesBouncedRecipient
    {
        public string EmailAddress { get; set; }
    }

    public class AmazonSesBounceNotification
    {
        public string NotificationType { get; set; }
        public AmazonSesBounce Bounce { get; set; }
    }

    public class AmazonSesComplainedRecipient
    {
        public string EmailAddress { get; set; }
    }

    public class AmazonSesComplaintNotification
    {
        public string NotificationType { get; set; }
        public AmazonSesComplaint Complaint { get; set; }
    }

    public class AmazonSqsNotification
    {
        public string Type { get; set; }
        public string Message { get; set; }
    }

    public class AmazonSesComplaint
    {
        public List<AmazonSesComplainedRecipient> ComplainedRecipients { get; set; }
        public DateTime Timestamp { get; set; }
        public string MessageId { get; set; }
    }
}
