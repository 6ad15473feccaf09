/*
 * Base for a named Knockout binding; subclasses render its expression; IsValid defaults true.
 */
namespace PelbeNo.Web.Common.Knockout.Binding
{
    public abstract class KnockoutBindingItem
    {
        public string Name { get; set; }

        public abstract string GetKnockoutExpression();

        public virtual bool IsValid()
        {
            return true;
        }
    }
}
