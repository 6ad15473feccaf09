/*
 * Generic window base where TView must be the deriving class itself. Each derived window therefore
 * runs its own static constructor, gets its own DependencyPropertyFactory, and has its default
 * style key pointed at its own type. Helpers give a strict template-part lookup and bindings whose
 * source is the window itself.
 */
using System;
using System.Windows;
using System.Windows.Data;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Controls
{
    public class StyledWindow<TView> : Window where TView : StyledWindow<TView>
    {
        protected static readonly DependencyPropertyFactory<TView> Factory;

        static StyledWindow()
        {
            Factory = new DependencyPropertyFactory<TView>();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TView), new FrameworkPropertyMetadata(typeof(TView)));
        }

        /// <summary>
        /// Throws ArgumentException when the named part is missing or has a different type, so a
        /// derived OnApplyTemplate fails at once on a template that does not match.
        /// </summary>
        protected T GetTemplateChild<T>(string name) where T : DependencyObject
        {
            if(GetTemplateChild(name) is T childControl)
            {
                return childControl;
            }

            throw new ArgumentException($"Template must have a child with a name of {name} and a type of {typeof(T).Name}", nameof(name));
        }

        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, System.Linq.Expressions.Expression<Func<TView, object>> sourceProperty)
        {
            BindProperty(target, targetProperty, sourceProperty, null);
        }

        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, System.Linq.Expressions.Expression<Func<TView, object>> sourceProperty, IValueConverter converter)
        {
            // The binding path is the name GetName extracts from the expression. Source is this
            // window, so the target follows the window's own property and ignores DataContext.
            var binding = new Binding(sourceProperty.GetName())
            {
                Source = this,
                Converter = converter
            };
            BindingOperations.SetBinding(target, targetProperty, binding);
        }

        protected void MultiBindingProperty(DependencyObject target, DependencyProperty targetProperty, IMultiValueConverter converter, params System.Linq.Expressions.Expression<Func<TView, object>>[] sourceProperties)
        {
            var multiBinding = new MultiBinding
            {
                Converter = converter
            };
            foreach(var sourceProperty in sourceProperties)
            {
                // Each source expression becomes its own child binding on this window, and the
                // converter receives their values in the order they were passed.
                multiBinding.Bindings.Add(new Binding(sourceProperty.GetName()) { Source = this });
            }
            BindingOperations.SetBinding(target, targetProperty, multiBinding);
        }
    }
}
