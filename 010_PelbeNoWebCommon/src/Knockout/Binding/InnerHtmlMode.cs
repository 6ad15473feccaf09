/*
 * Chooses whether content is appended, prepended, or replaces existing inner HTML.
 */
namespace PelbeNo.Web.Common.Knockout.Binding
{
    public enum InnerHtmlMode
    {
        Append,
        Prepend,
        Replace
    }
}
