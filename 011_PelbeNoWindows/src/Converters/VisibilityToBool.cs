/*
 * Converts a Visibility to a boolean through the ToBool extension, in one direction only;
 * converting back throws from the base class.
 */
using System.Windows;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class VisibilityToBool : AbstractConverter<Visibility, bool>
    {
        protected override bool Convert(Visibility value)
        {
            return value.ToBool();
        }
    }
}
