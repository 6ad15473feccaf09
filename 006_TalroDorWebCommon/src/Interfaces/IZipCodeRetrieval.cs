using System.Threading.Tasks;

namespace TalroDor.Web.Common.Interfaces {
    /// <summary>
    /// Interface for retrieving zipcode.
    /// </summary>
    public interface IZipCodeRetrieval
    {
        /// <summary>
        /// Methof for lookup state by the given zipCode.
        /// </summary>
        ///<param name="zipCode">Zip code</param>
        ///<param name="countryCode">Country code</param>                                                                                                   
        Task<ILookupZipCodeResult> LookUpCityState(string zipCode, string countryCode);
        
        /// <summary>
        /// Method for checking if zipcode lookup is supported in country.
        /// </summary>
        ///<param name="countryCode">Country code</param>
        bool IsZipCodeLookupSupported(string countryCode);
        
        /// <summary>
        /// Method for checking if the country is supported by zipcode lookup.
        /// </summary>
        ///<param name="countryCode">Country code</param>
        bool IsZipCodeSupportedInCountry(string countryCode);
        
        /// <summary>
        /// Method for getting the zipcode input mask given a specific country code.
        /// </summary>
        ///<param name="countryCode">Country code</param>        
        string GetZipCodeInputMask(string countryCode);
        
        /// <summary>
        /// Method for getting the subdivision title.
        /// </summary>
        string GetStateSubdivisionTitle(string countryCode);
    }
}
