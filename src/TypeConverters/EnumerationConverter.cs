/*
 * Lets TypeConverter-based code turn strings into a concrete Enumeration subclass and back by
 * Name. Each subclass supplies FromName for its own T. Any other source or target type is handed
 * to the base TypeConverter, which throws NotSupportedException for conversions it cannot do.
 */
using System.ComponentModel;
using System.Globalization;
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    /// <summary>
    /// Converts between a string and an <see cref="Enumeration"/> by its Name, both ways.
    /// </summary>
    public abstract class EnumerationConverter<T> : TypeConverter where T : Enumeration
    {
        /// <summary>
        /// How an unknown name is handled is left to the subclass.
        /// </summary>
        protected abstract T FromName(string name);

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
            => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
            => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            if (value is string name)
            {
                // Null, empty or whitespace text returns null without calling FromName, so blank
                // input yields no value instead of a lookup failure.
                return string.IsNullOrWhiteSpace(name) ? null : FromName(name);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            // Only an instance of T is written as its Name. A null value or a value of another
            // type goes to the base converter.
            if (destinationType == typeof(string) && value is T enumeration)
            {
                return enumeration.Name;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
