/*
 * Registers WPF dependency properties owned by TDependencyObject, taking the property name from a
 * selector expression through GetName and the value type from TValue. The shorter overloads only
 * build a PropertyMetadata from a default value, a change handler or both, and pass it to the last
 * overload, the one place DependencyProperty.Register is called. Register throws when the same
 * name is registered twice for one owner type, so each selector should be used once per owner.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows {
  public class DependencyPropertyFactory<TDependencyObject> where TDependencyObject : DependencyObject {

    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector) {
      return CreateProperty(selector, (PropertyMetadata)null);
    }

    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, TValue defaultValue) {
      return CreateProperty(selector, new PropertyMetadata(defaultValue));
    }

    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, Expression<Action<TDependencyObject, TValue, TValue>> handler) {
      // The handler expression is compiled inside the callback when a change fires, and it gets
      // the object cast to TDependencyObject and the old and new values cast to TValue.
      return CreateProperty(selector, new PropertyMetadata((d, e) => handler.Compile()((TDependencyObject)d, (TValue)e.OldValue, (TValue)e.NewValue)));
    }
    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, Expression<Action<TDependencyObject>> handler) {
      return CreateProperty(selector, new PropertyMetadata((d, e) => handler.Compile()((TDependencyObject)d)));
    }

    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, TValue defaultValue, Expression<Action<TDependencyObject, TValue, TValue>> handler) {
      return CreateProperty(selector, new PropertyMetadata(defaultValue, (d, e) => handler.Compile()((TDependencyObject)d, (TValue)e.OldValue, (TValue)e.NewValue)));
    }
    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, TValue defaultValue, Expression<Action<TDependencyObject>> handler) {
      return CreateProperty(selector, new PropertyMetadata(defaultValue, (d, e) => handler.Compile()((TDependencyObject)d)));
    }

    public DependencyProperty CreateProperty<TValue>(Expression<Func<TDependencyObject, TValue>> selector, PropertyMetadata metadata) {
      return DependencyProperty.Register(selector.GetName(), typeof(TValue), typeof(TDependencyObject), metadata);
    }

  }
}
