/*
 * A generic base for content controls in which TView names the concrete type. It gives each such
 * type its own property factory and default style key. It also provides helpers that fetch named
 * template parts and bind template elements to the control's own properties.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Controls
{
    public abstract class StyledContentControl<TView> : ContentControl where TView : StyledContentControl<TView>
    {
        protected static readonly DependencyPropertyFactory<TView> Factory;


        /// <summary>
        /// Runs once per closed generic type, so each TView gets a separate Factory and its own
        /// style key.
        /// </summary>
        static StyledContentControl()
        {
            Factory = new DependencyPropertyFactory<TView>();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TView), new FrameworkPropertyMetadata(typeof(TView)));
        }


        /// <summary>
        /// A part that is missing or of another type always throws here; call this only after the
        /// template is applied.
        /// </summary>
        protected T GetTemplateChild<T>(string name) where T : DependencyObject
        {
            var objectAsT = GetTemplateChild(name) as T;
            if (objectAsT == null)
                throw new ArgumentException(string.Format("Template must have a child with a name of {0} and a type of {1}", name, typeof(T).Name), "name");


            return objectAsT;
        }


        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, Expression<Func<TView, object>> sourceProperty)
        {
            BindProperty(target, targetProperty, sourceProperty, BindingMode.Default);
        }


        protected void BindProperty(DependencyObject target, DependencyProperty targetProperty, Expression<Func<TView, object>> sourceProperty, BindingMode bindingMode)
        {
            // Source is the control itself, so the path ignores DataContext; BindingMode.Default
            // lets the target property's metadata choose the direction.
            var binding = new Binding(sourceProperty.GetName()) { Source = this, Mode = bindingMode };
            BindingOperations.SetBinding(target, targetProperty, binding);
        }
    }
}
