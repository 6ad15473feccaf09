/*
 * Renders one Knockout binding as "name: value" and puts the value in single quotes unless
 * NeedQuotes is false. For example, text with Hello gives "text: 'Hello'", while visible with
 * isOpen and quotes off gives "visible: isOpen".
 */
using System.Text;

namespace PelbeNo.Web.Common.Knockout.Binding
{
    public class KnockoutBindingStringItem : KnockoutBindingItem
    {
        public KnockoutBindingStringItem()
        {
            NeedQuotes = true;
        }

        public KnockoutBindingStringItem(string name, string value)
            : this()
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// A call with exactly two arguments resolves to the two-argument constructor, so
        /// needQuotes has an effect only when it is passed explicitly.
        /// </summary>
        public KnockoutBindingStringItem(string name, string value, bool needQuotes = true)
            : this(name, value)
        {
            NeedQuotes = needQuotes;
        }

        public string Value { get; set; }
        public bool NeedQuotes { get; set; }

        public override string GetKnockoutExpression()
        {
            var sb = new StringBuilder();
            sb.Append(Name);
            sb.Append(": ");
            if (NeedQuotes)
            {
                sb.Append('\'');
            }
            
            sb.Append(Value);
            
            if (NeedQuotes)
            {
                sb.Append('\'');
            }

            return sb.ToString();
        }
    }
}
