/*
 * Renders a named Knockout binding whose value is an object literal built from Values. For
 * example, css with active: isOn and big: size gives "css: { active: isOn, big: size }". Keys and
 * values are written unquoted, and no entries gives "css: {  }".
 */
using System.Collections.Generic;
using System.Text;

namespace PelbeNo.Web.Common.Knockout.Binding
{
    public class KnockoutBindingDictionaryItem : KnockoutBindingItem
    {
        public KnockoutBindingDictionaryItem(string name)
        {
            Name = name;
            Values = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Values { get; private set; }

        public override string GetKnockoutExpression()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("{0}: {{ ", Name);
            bool first = true;
            foreach (var i in Values)
            {
                if (!first)
                {
                    builder.Append(", ");
                }
                else
                {
                    first = false;   
                }

                builder.AppendFormat("{0}: {1}", i.Key, i.Value);
            }

            builder.Append(" }");
            return builder.ToString();
        }
    }
}
