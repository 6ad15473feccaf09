using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Extensions;
using TalroDor.Web.Data.Interfaces;

namespace TalroDor.Web.Data
{
    /// <summary>
    /// Combines several template maps and exposes their key/value pairs as one flat sequence.
    /// </summary>
    public class TemplateMapCompositeCollection
    {
        private readonly IEnumerable<ITemplateMap> _templateMaps;

        public TemplateMapCompositeCollection(IEnumerable<ITemplateMap> templateMaps)
        {
            _templateMaps = templateMaps;
        }

        public IEnumerable<KeyValuePair<string,string>> KeyValuePairs
        {
            get
            {
                // The sequence is lazy and rebuilt on every enumeration. Pairs keep map order, and
                // duplicate keys across maps are all kept. A null collection throws only when this
                // is read.
                return _templateMaps.SelectMany(x=>x.KeyValuePairs);
            }
        }
    }
}
