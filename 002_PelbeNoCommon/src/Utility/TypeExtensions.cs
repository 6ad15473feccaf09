using System;
using System.Text;

namespace PelbeNo.Common.Utility
{
    /// <summary>
    /// Extends the <see cref="Type" /> class.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Creates a readable version of a type name.
        /// </summary>
        /// <param name="type">The type to parse.</param>
        /// <returns>A string representation of the type.</returns>
        public static string ReadableName(this Type type)
        {
            var builder = new StringBuilder();
            BuildName(builder, type);
            return builder.ToString();
        }

        /// <summary>
        /// Dictionary&lt;string, List&lt;int&gt;&gt; becomes
        /// "Dictionary&lt;String,List&lt;Int32&gt;&gt;". Name gives no namespaces, and an open
        /// generic gives its parameter names, such as "List&lt;T&gt;".
        /// </summary>
        private static void BuildName(StringBuilder sb, Type type)
        {
            if (!type.IsGenericType)
            {
                sb.Append(type.Name);
                return;
            }
            // Generic names carry an arity suffix, such as "List`1".
            var name = type.Name.Split("`".ToCharArray())[0];
            sb.Append(name);
            sb.Append("<");
            foreach (var arg in type.GetGenericArguments())
            {
                BuildName(sb, arg);
                sb.Append(",");
            }
            // A generic type always has at least one argument, so there is always a trailing comma
            // to remove.
            sb.Remove(sb.Length - 1, 1);
            sb.Append(">");
        }
    }
}
