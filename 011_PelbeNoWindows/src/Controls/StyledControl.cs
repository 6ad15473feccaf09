/*
 * A generic base for controls that pass their own type as TView, so statics are kept per control
 * type. It gives each type a property factory and default style key. It fetches named template
 * parts with a type check, and binds template elements to the control's own properties, either
 * singly or through a MultiBinding with a converter.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Controls
{
    public abstract class StyledControl<TView> : Control where TView : StyledControl<TView>
    {
        protected static readonly DependencyPropertyFactory<TView> Factory;


        static StyledControl()
        {
            Factory = new DependencyPropertyFactory<TView>();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TView), new FrameworkPropertyMetadata(typeof(TView)));
        }


        /// <summary>
        /// With allowNull false, a missing or mistyped part throws ArgumentException naming the
        /// part; with true, it returns null for optional parts.
        /// </summary>
        protected T GetTemplateChild<T>(string name, bool allowNull = false) where T : DependencyObject
        {
            var objectAsT = GetTemplateChild(name) as T;
            if (!allowNull && objectAsT == null)
                throw new ArgumentException(string.Format("Template must have a child with a name of {0} and a type of {1}", name, typeof(T).Name), "name");


            return objectAsT;
        }


        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, Expression<Func<TView, object>> sourceProperty)
        {
            BindProperty(target, targetProperty, sourceProperty, null);
        }


        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, Expression<Func<TView, object>> sourceProperty, IValueConverter converter)
        {
            // Source is this control, so the path resolves against its own properties, not
            // DataContext; a null converter passes values through unchanged.
            var binding = new Binding(sourceProperty.GetName()) { Source = this, Converter = converter };
            BindingOperations.SetBinding(target, targetProperty, binding);
        }


        protected void MultiBindingProperty(DependencyObject target, DependencyProperty targetProperty, IMultiValueConverter converter, params Expression<Func<TView, object>>[] sourceProperties)
        {
            MultiBinding multiBinding = new MultiBinding() { Converter = converter };


            // Bindings are added in argument order, which is the order of the values the converter
            // receives.
            foreach (Expression<Func<TView, object>> propertyExpression in sourceProperties)
            {
                Binding binding = new Binding(propertyExpression.GetName()) { Source = this };
                multiBinding.Bindings.Add(binding);
            }


            BindingOperations.SetBinding(target, targetProperty, multiBinding);
        }
    }
}
