/*
 * Holds the stored record for one facility, with its address, contact, tax, payment, page content
 * and tracking settings, plus related rows reached through virtual navigation properties.
 * Reservation and registration options are each kept in one enum column, ReservationFlags and
 * RegisterFlags. NotMapped bool properties expose single bits of those enums: each getter masks
 * the enum, and each setter routes through SetReservationFlag or SetRegisterFlag, so a bool and
 * its bit cannot disagree. Display names, the time zone object and the city/state/zip line are
 * computed from stored fields on every read. HasPictureSet asks a passed-in facility service for
 * the picture row instead of using the FacilityPicture navigation property.
 */
using TalroDor.Common.Enums;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Data.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using TalroDor.Common.Constants;
using System.Collections;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class Facility: IGeocoding
    {
        /// <summary>
        /// Defaults for a facility built in code: a fresh Guid key, the server's local time zone
        /// id, a ticket cost of 30.00 and a duration of 60. Values loaded from the database are
        /// assigned through the setters afterward and replace these.
        /// </summary>
        public Facility()
        {
            Id = Guid.NewGuid();
            // Only the id string is stored. The TimeZoneInfo getter resolves it back to an object,
            // so this default depends on the machine that creates the facility.
            TimeZoneInfoId = TimeZoneInfo.Local.Id;
            DefaultTicketCost = 30.00M;
            DefaultDuration = 60;
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "AddressLine2")]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in this field without request validation
        /// rejecting the post. The display key (DailyHoursHtml) is not the property name, so search
        /// by the key when tracing labels.
        /// </summary>
        [AllowHtml]
        [Display(ResourceType = typeof(DisplayResources), Name = "DailyHoursHtml")]
        public string BoxOneHtmlContent { get; set; }

        [AllowHtml]
        [Display(ResourceType = typeof(DisplayResources), Name = "DetailedHoursHtml")]
        public string BoxTwoHtmlContent { get; set; }

        public decimal BreakEven { get; set; }

        [AllowHtml]
        [Display(ResourceType = typeof(DisplayResources), Name = "ReservationNote")]
        public string ReservationNote { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "PrintedNote")]
        public string PrintedNote { get; set; }

        /// <summary>
        /// Virtual collections and references let Entity Framework load related rows on demand.
        /// </summary>
        public virtual ICollection<CarouselSlide> CarouselSlides { get; set; }
        public virtual Company Company { get; set; }
        /// <summary>
        /// Pairs this key column with the Company navigation property above, so both describe the
        /// same relationship.
        /// </summary>
        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }

        [RequiredLocalized]
        [Display(ResourceType = typeof(DisplayResources), Name = "Country")]
        public string CountryCode { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "CurrencyType")]
        public CurrencyType CurrencyType { get; set; }

        [DataType(DataType.EmailAddress)]
        [Display(ResourceType = typeof(DisplayResources), Name = "EmailAddress")]
        public string Email { get; set; }

        public bool EnableBarracks { get; set; }

        public bool EnableFranchiseMode { get; set; }        

        [Display(ResourceType = typeof(DisplayResources), Name = "AllowKioskPayments")]
        public bool EnableKioskPayment { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "AllowOnlinePayments")]
        public bool EnableOnlinePayment { get; set; }

        public virtual FacilityPicture FacilityPicture { get; set; }
        
        public virtual ICollection<FacilityAutoEmailLog> FacilityAutoEmailLogs { get; set; }
        public virtual ICollection<FacilityUser> FacilityUsers { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "GatewayPaymentSource")]
        public GatewayPaymentSource GatewayPaymentSource { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public bool IsDisabled { get; set; }

        [AllowHtml]
        [Display(ResourceType = typeof(DisplayResources), Name = "LegalContentHtml")]
        public string LegalHtmlContent { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "LocationGroup")]
        public string ListingGroup { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "LocationDescription")]
        public string LocationDescription { get; set; }

        /// <summary>
        /// Returns LocationName when it has text. Otherwise it formats City with a state. Only a
        /// null StateAbbreviation falls back to State; an empty abbreviation is passed on as is.
        /// For example, with LocationName null, City set, StateAbbreviation null and State "Texas",
        /// the helper receives City and "Texas".
        /// </summary>
        public string LocationDisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.LocationName))
                {
                    return StringUtilities.CityStateFormat(this.City, this.StateAbbreviation ?? this.State);
                }
                else
                {
                    return this.LocationName;
                }
            }
        }

        public string LocationDisplayNameAndName
        {
            // Fills the "{0} ({1})" template with Name and then LocationDisplayName, so the
            // location appears in parentheses after the facility name.
            get => "{0} ({1})".FormatWith(this.Name, this.LocationDisplayName);
        }

        public string LocationName { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "MapAddress")]
        public string MapAddress { get; set; }

        [RequiredLocalized]
        [Display(ResourceType = typeof(DisplayResources), Name = "Name")]
        public string Name { get; set; }

        public virtual ICollection<FacilityPaymentGateway> PaymentGateways { get; set; }

        [DataType(DataType.PhoneNumber)]
        [Display(ResourceType = typeof(DisplayResources), Name = "Phone")]
        public string Phone { get; set; }

        public string StateAbbreviation { get; set; }


        [Display(ResourceType = typeof(DisplayResources), Name = "Tax")]
        public decimal Tax { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "TaxRegistrationNumber")]
        public string TaxRegistrationNumber { get; set; }

        /// <summary>
        /// Computed on every read and has no setter. A null or empty id gives the server's local
        /// zone. An id unknown to the machine makes FindSystemTimeZoneById throw
        /// TimeZoneNotFoundException, so stored ids must match system zone ids.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Timezone")]
        public TimeZoneInfo TimeZoneInfo
        {
            get
            {
                if (!string.IsNullOrEmpty(this.TimeZoneInfoId))
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(this.TimeZoneInfoId);
                }
                else
                {
                    return TimeZoneInfo.Local;
                }
            }
        }

        /// <summary>
        /// Stored form of the time zone; keep it a valid system time zone id for the getter above.
        /// </summary>
        public string TimeZoneInfoId { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "WebSite")]
        public string WebAddress { get; set; }
        [RequiredLocalized]
        [Display(ResourceType = typeof(DisplayResources), Name = "AddressLine1")]
        public string AddressLine1 { get; set; }
        public bool CannotDetermineGeocode { get; set; }

        [RequiredLocalized]
        [Display(ResourceType = typeof(DisplayResources), Name = "City")]
        public string City { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "State")]
        public string State { get; set; }

        [RequiredLocalized]
        [DataType(DataType.PostalCode)]
        [Display(ResourceType = typeof(DisplayResources), Name = "Zipcode")]
        public string ZipCode { get; set; }

        public bool AlienModeEnabled { get; set; }

        public int MaxDaysForUpdate { get; set; }       

        public string GoogleLocationAccountId { get; set; }
        public string GoogleReviewPage { get; set; }


        [Display(ResourceType = typeof(DisplayResources), Name = "DefaultTicketCost")]
        public decimal DefaultTicketCost { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "DefaultTicketCost")]
        public Guid? DefaultInventoryItemId { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "DefaultDuration")]
        public double DefaultDuration { get; set; }

        /// <summary>
        /// Uses the full State, unlike LocationDisplayName, which prefers StateAbbreviation.
        /// </summary>
        public string AddressCityStateZip
        {
            get { return StringUtilities.CityStateZipCodeFormat(this.City, this.State, this.ZipCode); }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "EnableAddressVerificationService")]
        public bool EnableAddressVerificationService { get; set; }

        public virtual ICollection<UnrankedSession> UnrankedSessions { get; set; }

        /// <summary>
        /// Persisted bit set behind the Reservation* and Kiosk* bool properties below. Change
        /// options through those properties, or through SetReservationFlag, rather than assigning
        /// whole values, so that other bits are kept.
        /// </summary>
        public ReservationFlags ReservationFlags { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "GuestEmailRequired")]
        [NotMapped]
        public bool ReservationEmailRequired
        {
            get
            {
                // The getter is true only when the masked result equals the flag, meaning every
                // bit of EmailRequired is set in the stored value.
                return (((ReservationFlags & ReservationFlags.EmailRequired) == ReservationFlags.EmailRequired));
            }
            set
            {
                // Setting true or false changes only this bit. The rest of ReservationFlags is
                // left as it was.
                SetReservationFlag(value, ReservationFlags.EmailRequired);
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "GuestPhoneRequired")]
        [NotMapped]
        public bool ReservationPhoneRequired
        {
            get
            {
                // Same mask test as ReservationEmailRequired, applied to PhoneRequired.
                return (((ReservationFlags &ReservationFlags.PhoneRequired) == ReservationFlags.PhoneRequired));
            }
            set
            {
                SetReservationFlag(value, ReservationFlags.PhoneRequired);
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "HideZeroPricing")]
        [NotMapped]
        public bool ReservationHideZeroPricing
        {
            get
            {
                // Reads the HideZeroPricing bit from the stored enum; NotMapped keeps this bool
                // out of the table.
                return ( ( ( this.ReservationFlags & ReservationFlags.HideZeroPricing ) == ReservationFlags.HideZeroPricing ) );
            }
            set
            {
                SetReservationFlag(value, ReservationFlags.HideZeroPricing);
            }

        }

        [Display(ResourceType = typeof(DisplayResources), Name = "KioskDefaultNoCard")]
        [NotMapped]
        public bool KioskNoSwipeDefault
        {
            get
            {
                // Kiosk settings share the ReservationFlags column with the guest reservation
                // options rather than having columns of their own.
                return ((( this.ReservationFlags & ReservationFlags.KioskNoSwipeDefault ) == ReservationFlags.KioskNoSwipeDefault ));
            }
            set
            {
                SetReservationFlag(value, ReservationFlags.KioskNoSwipeDefault);
            }

        }

        [Display(ResourceType = typeof(DisplayResources), Name = "KioskShowSwipeMessage")]
        [NotMapped]
        public bool KioskNoSwipeShowSwipeMessage
        {
            get
            {
                // Reads and writes the KioskNoSwipeShowSwipeMessage bit independently of the
                // KioskNoSwipeDefault bit above.
                return (((this.ReservationFlags & ReservationFlags.KioskNoSwipeShowSwipeMessage) == ReservationFlags.KioskNoSwipeShowSwipeMessage));
            }
            set
            {
                SetReservationFlag(value, ReservationFlags.KioskNoSwipeShowSwipeMessage);
            }

        }


        /// <summary>
        /// Persisted bit set behind the Register* bool properties. Each bool reads one bit, and
        /// SetRegisterFlag writes one bit.
        /// </summary>
        public RegisterFlags RegisterFlags { get; set; }

        [Display(Name = nameof(DisplayResources.EnableUsernameGenerator), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterAllowUserNameGenerator
        {
            get
            {
                // True only when every bit of AllowUserNameGenerator is present in RegisterFlags.
                return (((this.RegisterFlags & RegisterFlags.AllowUserNameGenerator) == RegisterFlags.AllowUserNameGenerator));
            }
            set
            {
                // Goes through SetRegisterFlag, so clearing this option leaves SetPassword,
                // SetPhoneNumber and the other bits intact.
                SetRegisterFlag(value, RegisterFlags.AllowUserNameGenerator);
            }
        }

        [Display(Name = nameof(DisplayResources.SetPassword), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterSetPassword
        {
            get
            {
                return (((this.RegisterFlags & RegisterFlags.SetPassword) == RegisterFlags.SetPassword));
            }
            set
            {
                SetRegisterFlag(value, RegisterFlags.SetPassword);
            }
        }

        [Display(Name = nameof(DisplayResources.SetPhoneNumber), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterSetPhoneNumber
        {
            get
            {
                return (((this.RegisterFlags & RegisterFlags.SetPhoneNumber) == RegisterFlags.SetPhoneNumber));
            }
            set
            {
                SetRegisterFlag(value, RegisterFlags.SetPhoneNumber);
            }
        }

        [Display(Name = nameof(DisplayResources.SetBirthday), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterSetBirthday
        {
            get
            {
                return (((this.RegisterFlags & RegisterFlags.SetBirthday) == RegisterFlags.SetBirthday));
            }
            set
            {
                SetRegisterFlag(value, RegisterFlags.SetBirthday);
            }
        }

        [Display(Name = nameof(DisplayResources.SetGender), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterSetGender
        {
            get
            {
                return (((this.RegisterFlags & RegisterFlags.SetGender) == RegisterFlags.SetGender));
            }
            set
            {
                SetRegisterFlag(value, RegisterFlags.SetGender);
            }
        }

        [Display(Name = nameof(DisplayResources.SetZipCode), ResourceType = typeof(DisplayResources))]
        [NotMapped]
        public bool RegisterSetZipCode
        {
            get
            {
                return (((this.RegisterFlags & RegisterFlags.SetZipCode) == RegisterFlags.SetZipCode));
            }
            set
            {
                SetRegisterFlag(value, RegisterFlags.SetZipCode);
            }
        }

        [Display(Name = nameof(DisplayResources.LogoBackgroundColor), ResourceType = typeof(DisplayResources))]
        public string LogoBackgroundColor { get; set; }

        [Display(Name = nameof(DisplayResources.IsMetaTrackingEnabled), ResourceType = typeof(DisplayResources))]
        public bool IsMetaTrackingEnabled { get; set; }

        [Display(Name = nameof(DisplayResources.MetaPixelId), ResourceType = typeof(DisplayResources))]
        public string MetaPixelId { get; set; }

        [Display(Name = nameof(DisplayResources.MetaAccessToken), ResourceType = typeof(DisplayResources))]
        public string MetaAccessToken { get; set; }

        [Display(Name = nameof(DisplayResources.IsGoogleTrackingEnabled), ResourceType = typeof(DisplayResources))]
        public bool IsGoogleTrackingEnabled { get; set; }

        [Display(Name = nameof(DisplayResources.GoogleTagId), ResourceType = typeof(DisplayResources))]
        public string GoogleTagId { get; set; }

        [Display(Name = nameof(DisplayResources.GoogleApiSecret), ResourceType = typeof(DisplayResources))]
        public string GoogleApiSecret { get; set; }

        public DateTime? FirstMatchDateTime { get; set; }

        /// <summary>
        /// true ORs the flag in, and false ANDs with its complement to clear just those bits.
        /// Repeating a call changes nothing. For example, with EmailRequired and PhoneRequired set,
        /// passing false for PhoneRequired leaves EmailRequired alone.
        /// </summary>
        private void SetReservationFlag(bool value, ReservationFlags flag)
        {
            if (value == true)
            {
                this.ReservationFlags |= flag;
            }
            else
            {
                this.ReservationFlags &= ~flag;
            }
        }

        /// <summary>
        /// Same set-or-clear logic as SetReservationFlag, for RegisterFlags. true adds the flag's
        /// bits, and false removes only those bits.
        /// </summary>
        private void SetRegisterFlag( bool value, RegisterFlags flag )
        {
            if (value == true)
            {
                this.RegisterFlags |= flag;
            }
            else
            {
                this.RegisterFlags &= ~flag;
            }
        }


        /// <summary>
        /// Fetches the picture through the given service by this facility's Id, so the result does
        /// not depend on whether FacilityPicture was loaded. A null service throws
        /// NullReferenceException on the call.
        /// </summary>
        public bool HasPictureSet( IFacilityService facilityService )
        {
            FacilityPicture facilityPicture = facilityService.GetFacilityPicture(this.Id);

            // The null-conditional operator turns a missing picture row into null, so false comes
            // back when there is no row or when Picture is null or empty.
            return ( !string.IsNullOrEmpty(facilityPicture?.Picture));
        }
    }

}
