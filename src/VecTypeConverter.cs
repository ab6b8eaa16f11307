/*
 * Lets TypeConverter-based code turn strings in Vec's "(x, y)" text form into Vec values, passing
 * any other source type to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

public class VecTypeConverter: TypeConverter {
	public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
	{
		return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

	public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        if (value is string)
        {
			return Vec.FromString((string)value);
        }
        return base.ConvertFrom(context, culture, value);
    }
}
