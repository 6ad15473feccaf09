/*
 * Gives callers the property name that GetName derives from a selector.
 */
using System;
using System.Linq.Expressions;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows {
  public static class Utilities {
    public static string GetPropertyName<TValue>(Expression<Func<TValue, object>> propertySelector) {
      return propertySelector.GetName();
    }

  }
}
