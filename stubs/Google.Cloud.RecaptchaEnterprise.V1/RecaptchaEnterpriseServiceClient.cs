// Stand-in for Google.Cloud.RecaptchaEnterprise.V1 (the reCAPTCHA Enterprise assessment client), which no
// registry serves here. Tokens cannot be checked without the outside service, so every assessment comes back
// with an invalid token and a zero score: callers refuse the request.
using System.Threading.Tasks;

namespace Google.Cloud.RecaptchaEnterprise.V1
{
    public class RecaptchaEnterpriseServiceClient
    {
        public static RecaptchaEnterpriseServiceClient Create()
        {
            return new RecaptchaEnterpriseServiceClient();
        }

        public Task<Assessment> CreateAssessmentAsync(CreateAssessmentRequest request)
        {
            return Task.FromResult(new Assessment
            {
                Event = request.Assessment.Event,
                TokenProperties = new TokenProperties { Valid = false },
                RiskAnalysis = new RiskAnalysis { Score = 0f }
            });
        }
    }

    public class CreateAssessmentRequest
    {
        public string Parent { get; set; }
        public Assessment Assessment { get; set; }
    }

    public class Assessment
    {
        public Event Event { get; set; }
        public TokenProperties TokenProperties { get; set; }
        public RiskAnalysis RiskAnalysis { get; set; }
    }

    public class Event
    {
        public string Token { get; set; }
        public string SiteKey { get; set; }
        public string UserAgent { get; set; }
        public string UserIpAddress { get; set; }
        public string ExpectedAction { get; set; }
    }

    public class TokenProperties
    {
        public bool Valid { get; set; }
    }

    public class RiskAnalysis
    {
        public float Score { get; set; }
    }
}
