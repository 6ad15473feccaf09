/*
 * Finds enum values by the attributes placed on their members, using reflection over the enum's
 * names, and reads one attribute off a given value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PelbeNo.Common.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Concatenates the matches for each attribute type, so a value carrying two of the types
        /// appears twice.
        /// </summary>
        public static List<TEnum> GetEnumsWithAnyAttributes<TEnum>(params Type[] attributes)
            where TEnum : struct
        {
            var localEnums = new List<TEnum>();
            foreach (var attribute in attributes)
            {
                localEnums.AddRange(GetEnumsWithAttribute<TEnum>(attribute));
            }

            return localEnums;
        }

        /// <summary>
        /// Intersects the per-attribute lists, keeping values that carry every type; Aggregate
        /// needs at least one attribute type.
        /// </summary>
        public static List<TEnum> GetEnumsWithAllAttributes<TEnum>(params Type[] attributes)
            where TEnum : struct
        {
            return attributes.Select(attribute => new List<TEnum>(GetEnumsWithAttribute<TEnum>(attribute)))
                .ToList()
                .Aggregate((previousList, nextList) => previousList.Intersect(nextList).ToList());
        }

        public static List<TEnum> GetEnumsWithAttribute<TEnum>(Type attribute) where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            var localEnums = new List<TEnum>();

            var temp = typeof(TEnum).GetEnumNames();
            foreach (var name in temp)
            {
                // Each name is parsed back to its value and its member looked up again; attributes
                // are read without inheritance.
                if (Enum.TryParse(name, true, out TEnum localEnum))
                {
                    if (typeof(TEnum).GetMember(localEnum.ToString())[0].GetCustomAttributes(attribute, false).Any())
                    {
                        localEnums.Add(localEnum);
                    }
                }
            }

            return localEnums;
        }

        public static Attribute GetCustomAttributeFromEnum<TEnum>(TEnum enumValue, Type type)
        {
            return Attribute.GetCustomAttribute(ForValue(enumValue), type);
        }

        /// <summary>
        /// Finds the enum field whose name matches the value, so Attribute.GetCustomAttribute can
        /// read attributes declared on that member.
        /// </summary>
        static MemberInfo ForValue<TEnum>(TEnum enumValue)
        {
            return typeof(TEnum).GetField(Enum.GetName(typeof(TEnum), enumValue));
        }
    }
}
