namespace PelbeNo.Common.Helpers
{
    public static class StringUtilities
    {
        /// <summary>
        /// "City, State"; either part may be blank, and then no comma is written.
        /// </summary>
        public static string CityStateFormat(string city, string state)
        {
            if (string.IsNullOrWhiteSpace(city))
                return state?.Trim() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(state))
                return city.Trim();
            return city.Trim() + ", " + state.Trim();
        }

        /// <summary>
        /// "City, State ZipCode".
        /// </summary>
        public static string CityStateZipCodeFormat(string city, string state, string zipCode)
        {
            var cityState = CityStateFormat(city, state);
            if (string.IsNullOrWhiteSpace(zipCode))
                return cityState;
            return (cityState + " " + zipCode.Trim()).Trim();
        }
    }
}
