// Stand-in for the Xamarin.Forms type converters: XAML attribute strings and bound values turned into property values.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms.Xaml
{
    internal static class XamlValues
    {
        public static object Convert(object value, Type type)
        {
            if (value is IPlatformValue onPlatform)
                value = onPlatform.Value;
            if (value == null || type.IsInstanceOfType(value))
                return value;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
                return value.ToString();
            if (value is string text)
                return FromString(text.Trim(), type);
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        static object FromString(string text, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            // Any double property accepts a NamedSize name here, looked up with a null element
            // type, whereas Xamarin.Forms reads named sizes only through FontSizeConverter on
            // font-size properties.
            if (type == typeof(double) && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                return Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), text), null);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // Named values: Color.White, LayoutOptions.FillAndExpand, Keyboard.Numeric, GridLength.Auto...
            var named = type.GetField(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null)
                ?? type.GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null);
            if (named != null && type.IsInstanceOfType(named))
                return named;
            if (type == typeof(Color))
                return Color.FromHex(text);
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)FromString(text, typeof(Color)));
            if (type == typeof(Thickness))
            {
                var n = Numbers(text);
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(Rectangle))
            {
                var n = Numbers(text);
                return new Rectangle(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(GridLength))
                return text.EndsWith("*")
                    ? new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star)
                    : new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(RowDefinitionCollection))
            {
                var rows = new RowDefinitionCollection();
                foreach (var part in text.Split(','))
                    rows.Add(new RowDefinition { Height = (GridLength)FromString(part.Trim(), typeof(GridLength)) });
                return rows;
            }
            if (type == typeof(ColumnDefinitionCollection))
            {
                var columns = new ColumnDefinitionCollection();
                foreach (var part in text.Split(','))
                    columns.Add(new ColumnDefinition { Width = (GridLength)FromString(part.Trim(), typeof(GridLength)) });
                return columns;
            }
            // Every image string becomes a FileImageSource, whereas Xamarin.Forms'
            // ImageSourceConverter turns absolute non-file URIs into a UriImageSource.
            if (type == typeof(ImageSource) || type == typeof(FileImageSource))
                return (FileImageSource)text;
            throw new InvalidOperationException($"cannot convert \"{text}\" to {type.Name}");
        }

        static double[] Numbers(string text) =>
            text.Split(',').Select(p => double.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
    }
}
