using System.Collections.Generic;

namespace TalroDor.Web.Data.Interfaces
{
    /// <summary>
    /// Interface that is used by merge tasks that need a template dictionary.
    /// </summary>
    public interface ITemplateMap
    {
        /// <summary>
        /// A sequence of pairs is used rather than a dictionary, so nothing in the type stops
        /// duplicate keys.
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> KeyValuePairs { get; }
    }
}
