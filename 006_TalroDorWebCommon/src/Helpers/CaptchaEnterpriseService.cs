using Google.Cloud.RecaptchaEnterprise.V1;
using System.Threading.Tasks;
using System.Web;

namespace TalroDor.Web.Common.Helpers
{
	// Google recaptcha Enterprise
	public static class CaptchaEnterpriseService
	{
		private static readonly string ProjectId = "your-recaptcha-project-id";
		private static readonly RecaptchaEnterpriseServiceClient Client = RecaptchaEnterpriseServiceClient.Create();

		// Used before payment validated
		public const string PaymentAction = "Payment";

		public static async Task<bool> ValidateAsync(string token, string userIp, string action = PaymentAction, string siteKey = "your-recaptcha-site-key")
		{
			// Create the evaluate task request
			var assessment = new Assessment
			{
				Event = new Event
				{
					Token = token,
					SiteKey = siteKey,
					UserAgent = HttpContext.Current.Request.UserAgent, // Pass the server-side user agent so script cannot spoof it.
					UserIpAddress = userIp,
					ExpectedAction = action,
				}
			};

			var request = new CreateAssessmentRequest
			{
				Parent = $"projects/{ProjectId}",
				Assessment = assessment
			};

			var response = await Client.CreateAssessmentAsync(request);

			// Check if the token is valid
			if (!response.TokenProperties.Valid)
			{
				return false;
			}

			return response.RiskAnalysis.Score >= 0.5;
		}
	}
}
