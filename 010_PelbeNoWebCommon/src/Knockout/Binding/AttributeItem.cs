/*
 * Holds one HTML attribute and renders it as name="value", or as just the name when Value is null.
 */
namespace PelbeNo.Web.Common.Knockout.Binding
{
    public class AttributeItem
    {
        public AttributeItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }

        public string ToHtml()
        {
            if (Value != null)
            {
                return string.Format("{0}=\"{1}\"", Name, Value);
            }

            return Name;
        }
    }
}
