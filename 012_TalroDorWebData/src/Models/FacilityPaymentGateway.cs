/*
 * Entity holding one facility's payment gateway settings, keyed by a Guid created at construction
 * and linked to its facility. GatewayType records which provider is in use. The other properties
 * fall into groups by name prefix, and each group holds the credentials and identifiers for a
 * single provider; nothing in this class checks that the group matching GatewayType is filled in.
 * The properties tagged with Display get their labels from DisplayResources, looked up by the
 * given resource name, for example "ApiKey" or "LicenseId".
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
	public class FacilityPaymentGateway
	{
		public FacilityPaymentGateway()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		[ForeignKey("Facility")]
		public Guid FacilityId { get; set; }
		public virtual Facility Facility { get; set; }

		public GatewayType GatewayType { get; set; }

		[Display(Name = "ApiKey", ResourceType = typeof(DisplayResources))]
		public string AuthorizeDotNetApiKey { get; set; }
		[Display(Name = "TransactionKey", ResourceType = typeof(DisplayResources))]
		public string AuthorizeDotNetTransactionKey { get; set; }

		[Display(Name = "UserName", ResourceType = typeof(DisplayResources))]
		public string HeartlandUsername { get; set; }
		[Display(Name = "Password", ResourceType = typeof(DisplayResources))]
		public string HeartlandPassword { get; set; }
		[Display(Name = "LicenseId", ResourceType = typeof(DisplayResources))]
		public int? HeartlandLicenseId { get; set; }
		[Display(Name = "SiteId", ResourceType = typeof(DisplayResources))]
		public int? HeartlandSiteId { get; set; }
		[Display(Name = "DeviceId", ResourceType = typeof(DisplayResources))]
		public int? HeartlandDeviceId { get; set; }

		public string SquareAccessToken { get; set; }
		public DateTime? SquareAccessTokenExpiration { get; set; }
		public string SquareLocationId { get; set; }

		public string OpenPayMerchantId { get; set; }
		public string OpenPayPrivateKey { get; set; }
		public string OpenPayPublicKey { get; set; }

		public string PayBrightUsername { get; set; }
		public string PayBrightPassword { get; set; }
	}
}
