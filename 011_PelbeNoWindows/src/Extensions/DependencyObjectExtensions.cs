/*
 * Searches the WPF visual and logical trees downward for descendants of a type and upward for
 * ancestors, one recursive call per level, never returning the starting object itself, and binds a
 * dependency property to a source property named by an expression.
 */
namespace PelbeNo.Windows.Extensions;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using PelbeNo.Common.Extensions;

public static class DependencyObjectExtensions
{
    /// <summary>
    /// Depth-first pre-order: a match is added before its own descendants, and matches are searched
    /// inside too; an empty list comes back when nothing matches.
    /// </summary>
    public static List<T> FindChildrenByType<T>(this DependencyObject parent) where T : DependencyObject
    {
        var retval = new List<T>();

        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T typedChild)
            {
                retval.Add(typedChild);
            }

            var childResults = FindChildrenByType<T>(child);
            retval.AddRange(childResults);
        }

        return retval;
    }

    /// <summary>
    /// Tests each child before searching its subtree, and finishes a whole subtree before moving to
    /// the next sibling; null when nothing matches.
    /// </summary>
    public static T FindChildByType<T>(this DependencyObject parent) where T : DependencyObject
    {
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T typedChild)
            {
                return typedChild as T;
            }
            var childResults = child.FindChildByType<T>() as DependencyObject;
            if (childResults is not null)
            {
                return childResults as T;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks up the dependency object tree to find the first parent of type T
    /// </summary>
    public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
    {
        var parentObject = VisualTreeHelper.GetParent(child);
        if (parentObject == null) return null;
        // A type test, so a parent of a type derived from T matches too, unlike the exact type
        // check of the Type-based walks below.
        if (parentObject is T typedParent) return typedParent;
        return FindParent<T>(parentObject);
    }

    /// <summary>
    /// Walks up the logical, then the visual tree to find the first parent of the given type
    /// </summary>
    public static object FindParent(this DependencyObject child, Type type)
    {
        // Tries the logical tree first and falls back to the visual walk only when it finds no
        // exact match; null when both fail.
        return FindLogicalParent(child, type) ??
               FindVisualParent(child, type);
    }

    public static object FindVisualParent(this DependencyObject child, Type type)
    {
        var parentObject = VisualTreeHelper.GetParent(child);
        if (parentObject == null) return null;
        // Matches only when the runtime type equals type exactly, so a subclass is passed over and
        // the walk keeps climbing.
        return parentObject.GetType() == type ? parentObject : parentObject.FindVisualParent(type);
    }

    public static object FindLogicalParent(this DependencyObject child, Type type)
    {
        var parentObject = LogicalTreeHelper.GetParent(child);
        if (parentObject == null) return null;
        return parentObject.GetType() == type ? parentObject : parentObject.FindLogicalParent(type);
    }

    public static void BindProperty<TSource>(this DependencyObject target,
                                             DependencyProperty targetProperty,
                                             TSource source,
                                             Expression<Func<TSource, object>> sourceProperty)
    {
        BindProperty(target, targetProperty, source, sourceProperty, BindingMode.Default);
    }

    public static void BindProperty<TSource>(this DependencyObject target,
                                             DependencyProperty targetProperty,
                                             TSource source,
                                             Expression<Func<TSource, object>> sourceProperty,
                                             BindingMode bindingMode)
    {
        // The path is the string GetName produces from the expression, and the binding reads from
        // source, not from the target's DataContext.
        var binding = new Binding(sourceProperty.GetName()) { Source = source, Mode = bindingMode };
        BindingOperations.SetBinding(target, targetProperty, binding);
    }
}
