using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// How much of a view is shown.
    /// </summary>
    public enum ViewType
    {
        Full,
        Compact,
        Hidden,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Standard = Full
    }
}
