/*
 * Stores view model property values in a dictionary keyed by property name and raises
 * PropertyChanged when they change. Getters and setters name the property through a selector
 * expression, the caller's member name or a string. Every setter ends in SetValue(string, object,
 * string[]), which updates the store under a lock and then raises the event for the property and
 * for each named dependent. A missing or null stored value reads as default(TValue).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.ViewModels {
  public class BaseViewModel<T> : INotifyPropertyChanged, IDisposable
    where T : BaseViewModel<T> {

    public event PropertyChangedEventHandler PropertyChanged;
    private readonly object _propertyValuesLock = new object();
    /// <summary>
    /// Values are stored as object and cast back to TValue on read, so a property must be read with
    /// the type it was set with or the cast throws.
    /// </summary>
    private readonly Dictionary<string, object> _propertyValues = new Dictionary<string, object>();
    protected bool Disposed;

    protected TValue GetValue<TValue>(Expression<Func<T, TValue>> propertySelector) {
      return GetValue<T, TValue>(propertySelector);
    }
    /// <summary>
    /// TObject lets the selector be written against any type; only the name taken from it is used.
    /// </summary>
    protected TValue GetValue<TObject, TValue>(Expression<Func<TObject, TValue>> propertySelector) {
      string name = propertySelector.GetName();
      if (_propertyValues.ContainsKey(name) && null != _propertyValues[name]) {
        lock(_propertyValuesLock) {
          return (TValue)_propertyValues[name];
        }
      }
      return default(TValue);
    }

    /// <summary>
    /// The form with no parameter, () => Property, names the property the same way.
    /// </summary>
    protected TValue GetValue<TValue>(Expression<Func<TValue>> propertySelector) {
      return GetValue<TValue>(propertySelector.GetName());
    }

    /// <summary>
    /// The calling property's own value (the form the Battle Quest view models use).
    /// </summary>
    protected TValue GetValue<TValue>([CallerMemberName] string propertyName = null) {
      // propertyName defaults to the calling member's name, which the compiler supplies, so a
      // property getter can read its own value with GetValue<int>().
      lock (_propertyValuesLock) {
        return _propertyValues.TryGetValue(propertyName, out var value) && value != null ? (TValue)value : default(TValue);
      }
    }

    /// <summary>
    /// The property name comes from the caller, and this form names at most one dependent.
    /// </summary>
    protected void SetValue<TValue>(TValue value, Expression<Func<T, object>> dependentProperty = null, [CallerMemberName] string propertyName = null) {
      SetValue(propertyName, value, dependentProperty == null ? new string[0] : new[] { dependentProperty.GetName() });
    }

    protected void SetValue<TValue>(Expression<Func<T, TValue>> propertySelector, TValue value, params Expression<Func<T, object>>[] dependentProperties) {
      SetValue<T, TValue>(propertySelector, value, dependentProperties);
    }
    /// <summary>
    /// Dependents named by nameof; the first is apart from the rest so that a call with no dependents stays
    /// with the form above.
    /// </summary>
    protected void SetValue<TValue>(Expression<Func<T, TValue>> propertySelector, TValue value, string dependentProperty, params string[] dependentProperties) {
      SetValue(propertySelector.GetName(), value, new[] { dependentProperty }.Concat(dependentProperties).ToArray());
    }
    protected void SetValue<TValue>(Expression<Func<TValue>> propertySelector, TValue value, params Expression<Func<T, object>>[] dependentProperties) {
      SetValue(propertySelector.GetName(), value, dependentProperties.Select(dp => dp.GetName()).ToArray());
    }
    protected void SetValue<TValue>(Expression<Func<TValue>> propertySelector, TValue value, Expression<Func<object>> dependentProperty) {
      SetValue(propertySelector.GetName(), value, new[] { dependentProperty.GetName() });
    }
    protected void SetValue<TObject, TValue>(Expression<Func<TObject, TValue>> propertySelector, TValue value, params Expression<Func<TObject, object>>[] dependentProperties) {
      string propertyName = propertySelector.GetName();
      SetValue(propertyName, value, dependentProperties.Select(dp => dp.GetName()).ToArray());
    }

    protected void SetValue(string propertyName, object value, string[] dependentProperties)
    {
      // A change is decided by comparing the stored object with the new one through the object
      // inequality operator, that is by reference, not by Equals.
      bool changed;
      lock (_propertyValuesLock)
      {
        // The first assignment to a name always counts as a change, even when the value is null or
        // a default.
        if (!_propertyValues.ContainsKey(propertyName))
        {
          _propertyValues.Add(propertyName, value);
          changed = true;
        }
        else changed = _propertyValues[propertyName] != value;

        _propertyValues[propertyName] = value;
      }

      // Events are raised after the lock is released, first for the property and then for its
      // dependents in the given order; an unchanged value raises none.
      if (changed)
      {
        OnPropertyChanged(propertyName);
        OnPropertyChanged(dependentProperties);
      }

    }

    protected static string GetPropertyName<TType>(Expression<Func<TType, object>> propertySelector) {
      return propertySelector.GetName();
    }
    protected void OnPropertyChanged<TValue>(params Expression<Func<T, TValue>>[] dependentProperties) {
      if(null != dependentProperties) {
        foreach (var dp in dependentProperties)
          OnPropertyChanged<T, TValue>(dp);
      }
    }
    protected void OnPropertyChanged<TValue>(Expression<Func<T, TValue>> propertySelector) {
      OnPropertyChanged<T, TValue>(propertySelector);
    }
    protected void OnPropertyChanged<TValue>(Expression<Func<TValue>> propertySelector) {
      OnPropertyChanged(propertySelector.GetName());
    }
    protected void OnPropertyChanged<TObject, TValue>(Expression<Func<TObject, TValue>> propertySelector) {
      OnPropertyChanged(propertySelector.GetName());
    }
    /// <summary>
    /// A null array raises nothing.
    /// </summary>
    protected void OnPropertyChanged(params string[] names) {
      if(null != names) {
        foreach(string name in names) {
          OnPropertyChanged(name);
        }
      }
    }
    protected void OnPropertyChanged(string name) {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Sets Disposed once under a lock on this; any later call returns at once.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      lock(this) {
        if (Disposed) return;
        Disposed = true;
      }
    }
  }
}
