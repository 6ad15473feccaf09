/*
 * Names the two payment gateways, each labelled in the UI through a localized display resource.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    public enum GatewayPaymentSource {
        [Display(ResourceType = typeof(DisplayResources), Name = "AuthorizeDotNet")]
        AuthorizeDotNet,

        [Display(ResourceType = typeof(DisplayResources), Name = "Heartland")]
        Heartland
    }
}
