/*
 * Flat row of player details for export, with dates already converted to text.
 */
using System;

namespace TalroDor.Web.Data.Models
{
    public class ExportPlayer
    {
        /// <summary>
        /// The homeFacilitName parameter is stored in HomeFacilityName.
        /// </summary>
        public ExportPlayer(int id, string addressLine1, string addressLine2, string city, DateTime? createDate,
                            string emailAddress, string firstName, string homeFacilitName, string lastName,
                            DateTime? lastPlayedDate, string phoneNumber, string state, string username, string zipCode, string cardId)
        {
            Id = id;
            AddressLine1 = addressLine1;
            AddressLine2 = addressLine2;
            City = city;
            // ToShortDateString formats with the current culture, so the exported text depends on
            // the thread culture; a null date becomes an empty string instead of null.
            CreateDate = createDate.HasValue ? createDate.Value.ToShortDateString() : string.Empty;
            EmailAddress = emailAddress;
            FirstName = firstName;
            HomeFacilityName = homeFacilitName;
            LastName = lastName;
            // LastPlayedDate follows the same rule: culture-formatted text, or an empty string
            // when there is no value.
            LastPlayedDate = lastPlayedDate.HasValue ? lastPlayedDate.Value.ToShortDateString() : string.Empty;
            PhoneNumber = phoneNumber;
            State = state;
            UserName = username;
            ZipCode = zipCode;
            CardId = cardId;
        }

        /// <summary>
        /// Player numeric key, not a Guid like the entity models here.
        /// </summary>
        public int Id { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string CreateDate { get; set; }
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string HomeFacilityName { get; set; }
        public string LastName { get; set; }
        public string LastPlayedDate { get; set; }
        public string PhoneNumber { get; set; }
        public string State { get; set; }
        public string UserName { get; set; }
        public string ZipCode { get; set; }
        public string CardId { get; set; }
    }
}
