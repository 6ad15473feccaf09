/*
 * Reads DisplayAttribute names and orders, or any attribute type, from enum members by reflection,
 * and lists an enum's values. ToDisplayName finds the member by comparing values. ToDisplayOrder
 * and GetAttribute instead look the member up by the name that value.ToString() returns, so those
 * two expect a value that names a declared member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace PelbeNo.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string ToDisplayName(this Enum value)
        {
            // Passes null, so a value with no matching member or no Display attribute yields null.
            return value.ToDisplayName(null);
        }

        public static string ToDisplayName(this Enum value, string defaultValue)
        {
            // A value that matches no declared member, such as an undefined cast or a combined
            // flags value, finds no member and falls back to defaultValue. Where several names share
            // the value, the one that carries a Display attribute is read.
            var member = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => value.Equals(field.GetValue(null)))
                .OrderBy(field => field.IsDefined(typeof(DisplayAttribute), false) ? 0 : 1)
                .ToArray();

            if (member.Length == 0)
                return defaultValue;

            object[] attributes = member[0].GetCustomAttributes(typeof(DisplayAttribute), false);

            if (attributes.Length == 0)
                return defaultValue;

            return ((DisplayAttribute)attributes[0]).GetName();
        }

        public static int ToDisplayOrder(this Enum value, int defaultValue)
        {
            var memberInfo = value.GetType().GetMember(value.ToString())[0];

            object[] attributes = memberInfo.GetCustomAttributes(typeof(DisplayAttribute), false);

            if (attributes.Length == 0)
                return defaultValue;

            // GetOrder returns null when the attribute sets no Order, and that case also falls
            // back to defaultValue.
            return ((DisplayAttribute)attributes[0]).GetOrder() ?? defaultValue;
        }

        public static IEnumerable<TEntityType> GetValues<TEntityType>()
        {
            // Enum.GetValues throws ArgumentException if TEntityType is not an enum. The values
            // come in the order it returns them.
            var values = Enum.GetValues(typeof(TEntityType))
                .Cast<TEntityType>();

            return values;
        }

        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            object[] attr = value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(T), false);

            if (attr.Length > 0)
            {
                return (T)attr[0];
            }

            // For an attribute type T this is null when the member carries no such attribute.
            return default(T);
        }
    }
}
