using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.Web.Common.Knockout.Binding
{
    /// <summary>
    /// Base of the Knockout tags: collects the data-bind items and plain attributes of one element and
    /// turns them into its HTML attributes.
    /// </summary>
    public class KnockoutBinding<TModel>
    {
        public List<KnockoutBindingItem> Items { get; } = new List<KnockoutBindingItem>();
        public List<AttributeItem> Attributes { get; } = new List<AttributeItem>();

        /// <summary>
        /// The plain attributes by name, and the valid items joined into one data-bind attribute.
        /// </summary>
        public Dictionary<string, object> GetHtmlAttributes()
        {
            var attributes = Attributes.ToDictionary(x => x.Name, x => (object)x.Value);
            var expressions = Items.Where(x => x.IsValid()).Select(x => x.GetKnockoutExpression()).ToList();
            if (expressions.Count != 0)
            {
                attributes["data-bind"] = string.Join(", ", expressions);
            }

            return attributes;
        }
    }
}
