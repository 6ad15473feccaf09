/*
 * Exposes a template's key and value strings as an enumerable of pairs.
 */
using System.Collections.Generic;

namespace TalroDor.Web.FrostyApi.Interfaces
{
    public interface ITemplateMap
    {
        IEnumerable<KeyValuePair<string, string>> KeyValuePairs { get; }
    }

}
