/*
 * Base class for typed converters. Each IValueConverter entry point checks the incoming value's
 * type, stores the converter parameter in Parameter for the subclass, and calls the typed
 * overload. A value of the wrong type produces null, and so does null itself unless
 * CanConvertNulls is overridden to return true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    public abstract class AbstractConverter<T1, T2> : IValueConverter
    {
        protected abstract T2 Convert(T1 value);
        protected object Parameter { get; set; }
        protected virtual bool CanConvertNulls => false;

        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            Parameter = parameter;
            return value is T1 || (value == null && CanConvertNulls) ? Convert((T1)value) : null;
        }

        protected virtual T1 ConvertBack(T2 value)
        {
            // Subclasses that support the reverse direction override this method; otherwise the
            // call throws NotImplementedException.
            throw new NotImplementedException(string.Format("ConvertUtility from {0} to {1} is not implemented in {2}", typeof(T2), typeof(T1), GetType()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Parameter = parameter;
            return value is T2 || (value == null && CanConvertNulls) ? ConvertBack((T2)value) : null;
        }
    }
}
