/*
 * True only when Parameter is a Type and FindParent finds an ancestor of that type starting from
 * the bound element; a Parameter that is not a Type gives false.
 */
using System;
using System.Windows;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class HasParentTypeToBool : AbstractConverter<DependencyObject, bool>
    {
        protected override bool Convert(DependencyObject value)
        {
            var type = Parameter as Type;
            return type != null && value.FindParent(type) != null;
        }
    }
}
