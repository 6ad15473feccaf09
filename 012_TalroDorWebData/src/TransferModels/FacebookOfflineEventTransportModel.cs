/*
 * Carries one purchase event for an offline-conversion upload: contact details, event time, value,
 * currency and order data. The event type is fixed at construction from the enum name, and the
 * event name is always "Purchase". The formatted properties turn the phone, birth date and event
 * time into text.
 */
using System;
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacebookOfflineEventTransportModel
    {
        #region Constructors

        public FacebookOfflineEventTransportModel(FacebookEventType eventType)
        {
            EventType = eventType.ToString();
        }

        #endregion

        #region Public Properties

        public string Email { get; set; }

        public string Phone { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public DateTime EventDateTime { get; set; }

        public string EventName => "Purchase";

        public string EventType { get; }

        public decimal EventValue { get; set; }

        public string EventCurrency { get; set; }

        public string OrderId { get; set; }

        public int ItemNumber { get; set; }

        #endregion

        #region Public Methods

        public string PhoneFormatted
        {
            get
            {
                // Only digits are kept. Ten digits get a leading "1-", and 11 to 13 digits are
                // split into dash groups. Any other count, including a null phone, yields an empty
                // string. For example, "(555) 123-4567" becomes "1-555-123-4567".
                var numbersOnly = Phone == null ? string.Empty : new string(Phone.Where(char.IsDigit).ToArray());
                switch (numbersOnly.Length)
                {
                    case 10:
                        return $"1-{long.Parse(numbersOnly):###-###-####}";
                    case 11:
                        return $"{long.Parse(numbersOnly):#-###-###-####}";
                    case 12:
                        return $"{long.Parse(numbersOnly):##-###-###-####}";
                    case 13:
                        return $"{long.Parse(numbersOnly):###-###-###-####}";
                    default:
                        return string.Empty;
                }
            }
        }

        public string DateOfBirthFormatted => DateOfBirth == null ? string.Empty : DateOfBirth.Value.ToString("d");

        /// <summary>
        /// Uses the sortable pattern yyyy-MM-ddTHH:mm:ss with no offset, while the birth date uses
        /// the current culture's short date pattern.
        /// </summary>
        public string EventDateTimeFormatted => EventDateTime.ToString("s");

        #endregion
    }
}
