using System.Collections.Generic;

using TalroDor.Web.Common.Helpers;

namespace TalroDor.Web.Common.Interfaces {
    /// <summary>
    /// Interface for Zipcode lookup result.
    /// </summary>
    public interface ILookupZipCodeResult {
        /// <summary>
        /// Gets enumeration of address lookup result.
        /// </summary>
        IEnumerable<AddressLookupResult> AddressLookupResults { get; }        
        
        /// <summary>
        /// Gets the flag indicating if the country is supported.
        /// </summary>
        bool IsCountrySupported { get; }
        
        /// <summary>
        /// Gets the flag indicating if service is available.
        /// </summary>
        bool IsServiceAvailable { get; }
        
        /// <summary>
        /// Gets the message associated with the address lookup.
        /// </summary>
        string Message { get; }
    }
}
