/*
 * Pairs an enum value with a display text, an enabled flag and a sort order, taken from each
 * member's DisplayAttribute when it has one. The static list builders walk Enum.GetValues and can
 * filter by an exclusion list or by whether a member carries a given attribute. They skip members
 * whose Display order is -1 and sort the rest by order. Members without a DisplayAttribute show
 * their own name and sort with order 0.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace PelbeNo.Common.Enums
{
    public class EnumDisplay<T>
    {
        /// <summary>
        /// These constructors look up the display text by reflection and set order 0. Only the
        /// four-argument constructor takes an explicit order.
        /// </summary>
        public EnumDisplay(T enumValue) : this(enumValue, GetDisplay(enumValue), true, 0) { }
        public EnumDisplay(T enumValue, bool isEnabled) : this(enumValue, GetDisplay(enumValue), isEnabled, 0) { }
        public EnumDisplay(T enumValue, string display) : this(enumValue, display, true, 0) { }
        public EnumDisplay(T enumValue, string display, bool isEnabled, int order)
        {
            Value = enumValue;
            Display = display;
            IsEnabled = isEnabled;
            Order = order;
        }

        public string Display { get; set; }

        public T Value { get; set; }

        public bool IsEnabled { get; set; }

        public int Order { get; set; }

        public static List<EnumDisplay<T>> ToList(params T[] itemsToNotInclude)
        {
            var type = typeof(T);
            var values = System.Enum.GetValues(type).Cast<T>();

            var list = new List<EnumDisplay<T>>();
            foreach (var item in values.Where(x => !itemsToNotInclude.Contains(x)))
            {
                var member = type.GetMember(item.ToString());
                var display = GetDisplay(member[0], item.ToString());
                var order = GetDisplayOrder(member[0], 0);

                // An Order of -1 on the DisplayAttribute hides the member from the list.
                if (order != -1)
                {
                    list.Add(new EnumDisplay<T>(item, display, true, order));
                }
            }

            // OrderBy is stable, so members with equal order keep the order Enum.GetValues
            // produced.
            return list.OrderBy(x => x.Order).ToList();
        }
        public static List<EnumDisplay<T>> ToListWithAttribute(System.Type attribute)
        {
            var type = typeof(T);
            var values = System.Enum.GetValues(type);

            var list = new List<EnumDisplay<T>>();
            foreach (var item in values)
            {
                var member = type.GetMember(item.ToString()).First();
                // The lookup passes inherit false, so only attributes declared directly on the
                // enum member count.
                if (member.GetCustomAttribute(attribute, false) != null)
                {
                    var display = GetDisplay(member, item.ToString());
                    var order = GetDisplayOrder(member, 0);
                    if (order != -1) list.Add(new EnumDisplay<T>((T)item, display, true, order));
                }
            }
            return list.OrderBy(x => x.Order).ToList();
        }

        public static List<EnumDisplay<T>> ToListWithoutAttribute(System.Type attribute)
        {
            var type = typeof(T);
            var values = System.Enum.GetValues(type);

            var list = new List<EnumDisplay<T>>();
            foreach (var item in values)
            {
                var member = type.GetMember(item.ToString()).First();

                if (member.GetCustomAttribute(attribute, false) == null)
                {
                    var display = GetDisplay(member, item.ToString());
                    var order = GetDisplayOrder(member, 0);
                    if (order != -1) list.Add(new EnumDisplay<T>((T)item, display, true, order));
                }
            }

            return list.OrderBy(x => x.Order).ToList();
        }

        private static string GetDisplay(T enumValue)
        {
            return GetDisplay(typeof(T).GetMember(enumValue.ToString())[0], enumValue.ToString());
        }

        private static string GetDisplay(MemberInfo member, string fallBack)
        {
            var attr = member.GetCustomAttributes(typeof(DisplayAttribute), false).OfType<DisplayAttribute>().FirstOrDefault();

            if (attr == null) return fallBack;

            // GetName returns the attribute's Name, resolved through its ResourceType when one is
            // set.
            return attr.GetName();
        }
        private static int GetDisplayOrder(MemberInfo member, int fallBack)
        {
            // GetOrder returns null when Order was never set, so the fallback applies. As a
            // result, unannotated members and members without an explicit Order both sort at 0.
            return member.GetCustomAttributes(typeof(DisplayAttribute), false).OfType<DisplayAttribute>().FirstOrDefault()?.GetOrder() ?? fallBack;
        }
    }
}
