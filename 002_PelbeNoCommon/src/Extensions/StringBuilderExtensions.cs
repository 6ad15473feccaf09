/*
 * Appends string.Format(value, args) plus a line break; the instance AppendLine(string) still wins
 * when no args are passed.
 */
using System.Text;

namespace PelbeNo.Common.Extensions
{
    public static class StringBuilderExtensions
    {
        public static void AppendLine(this StringBuilder sb, string value, params object[] args)
        {
            sb.AppendLine(string.Format(value, args));
        }
    }
}
