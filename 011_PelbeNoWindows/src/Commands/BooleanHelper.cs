/*
 * Exposes true and false as static read-only properties.
 */
namespace PelbeNo.Windows.Commands
{
    public static class BooleanHelper
    {
        public static bool False => false;
        public static bool True => true;
    }
}
