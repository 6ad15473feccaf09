/*
 * Replaces each key in a template with its value, taken from a private copy of the given
 * dictionary; the indexer reads or changes that copy.
 */
using System.Collections.Generic;
using System.Text;
using TalroDor.Web.Common.Interfaces;

namespace TalroDor.Web.Common.Helpers
{
    /// <summary>
    /// Fills a template by replacing every occurrence of each key with its value.
    /// </summary>
    public class TemplateRenderer : ITemplateRenderer
    {
        private readonly Dictionary<string, string> _values;

        public TemplateRenderer(IDictionary<string, string> values)
        {
            _values = new Dictionary<string, string>(values);
        }

        public string this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public string Render(string template)
        {
            if (template == null)
                return null;

            var builder = new StringBuilder(template);
            // Keys are replaced one after another in the dictionary's enumeration order, so a
            // value that contains a later key is replaced again. A null value simply removes its
            // key from the text.
            foreach (var pair in _values)
            {
                builder.Replace(pair.Key, pair.Value ?? string.Empty);
            }
            return builder.ToString();
        }
    }
}
