/*
 * Renders a Version as text through the ToStringWithModifier extension.
 */
using System;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class VersionToStringWithModifier : AbstractConverter<Version, String>
    {
        protected override string Convert(Version value)
        {
            return value.ToStringWithModifier();
        }
    }
}
