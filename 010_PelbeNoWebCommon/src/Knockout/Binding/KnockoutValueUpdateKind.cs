/*
 * Lists the browser events that can trigger a Knockout value update.
 */
namespace PelbeNo.Web.Common.Knockout.Binding
{
    public enum KnockoutValueUpdateKind
    {
        Change,
        KeyUp,
        KeyPress,
        AfterKeyDown,
        Input
    }
}
