/*
 * Binding converter that negates a flag: only a boxed true gives false, while false, null or any
 * non-bool gives true. ConvertBack throws, so it serves one-way bindings.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace valrarex.Recursos
{
    // Un registro de auditoría ya validado (aud_valido) no se edita
    public class ConEditarAud : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
