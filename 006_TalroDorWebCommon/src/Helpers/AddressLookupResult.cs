namespace TalroDor.Web.Common.Helpers
{
    /// <summary>
    /// One place a zip code lookup found.
    /// </summary>
    public class AddressLookupResult
    {
        public string City { get; set; }
        public string State { get; set; }
    }
}
