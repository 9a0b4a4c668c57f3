/*
 * Turns a bound byte array into a Xamarin.Forms ImageSource for one-way image bindings, passing a
 * null value through as null.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace valrarex.Recursos
{
    public class ByteToImageFieldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource ImgSrc = null;
            if (value != null)
            {
                // Any non-null value that is not a byte array throws InvalidCastException here.
                byte[] imageAsBytes = (byte[])value;
                // The factory builds a fresh MemoryStream over the same bytes on every call, so
                // each load reads from the start.
                ImgSrc = ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
            }
            return ImgSrc;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
